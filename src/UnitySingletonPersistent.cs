using UnityEngine;

/// <summary>
/// Lazy singleton that survives scene loads; T is the concrete manager type.
/// </summary>
public class UnitySingletonPersistent<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Falls back to searching the scene first, then to creating a hidden object that
                // is neither saved nor destroyed.
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    instance = obj.AddComponent(typeof(T)) as T;
                }
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        // Marked persistent before the duplicate check, so a duplicate is destroyed anyway below.
        DontDestroyOnLoad(gameObject);

        if (instance == null)
        {
            instance = this as T;            
        }
        else if (instance != this as T)
        {
            // A second copy is destroyed, so the first registered instance is always kept. An
            // Instance lookup before this Awake may already have stored this very object.
            Destroy(gameObject);
        }
    }
}
