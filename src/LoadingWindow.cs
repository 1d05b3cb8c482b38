/*
 * Loading screen that starts the async load of the "Main" scene and fills a progress image. The
 * coroutine moves the displayed percentage up by at most one step per frame, so the bar grows
 * smoothly instead of jumping.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingWindow : MonoBehaviour 
{
    #region component
    public Image progressImage;
	#endregion
	
	#region MonoBehaviour functions
	void Start()
	{
		progressImage.fillAmount = 0f;
	}

	void Update () 
	{
		
	}
	#endregion

	public void RunLoading()
	{
		StartCoroutine(StartLoading("Main"));
	}
	
	/// <summary>
	/// With activation held back, Unity's AsyncOperation.progress stops at 0.9, so the first loop
	/// waits for that point. For example, a progress of 0.45 gives a target of 45, and the bar
	/// climbs one percent per frame until it gets there.
	/// </summary>
	IEnumerator StartLoading(string sceneName)
    {
		int displayProgress = 0;
		int toProgress = 0;
		AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        op.allowSceneActivation = false;
        
		while (op.progress < 0.9f)
        {
			toProgress = (int)(op.progress * 100);
			while (displayProgress < toProgress) 
			{
				++displayProgress;
				SetLoadingPercentage(displayProgress);
				yield return new WaitForEndOfFrame();
			}
			yield return null;
        }
		
		// After loading reaches 0.9, the bar is animated from its current value up to 100 before
		// the scene is allowed to switch.
		toProgress = 100;
		while (displayProgress < toProgress) 
		{
			++displayProgress;
			SetLoadingPercentage(displayProgress);
			yield return new WaitForEndOfFrame();
		}

        op.allowSceneActivation = true; // Scene Loade.
        yield break;
    }

    private void SetLoadingPercentage(int progress)
    {
        // Converts 0..100 into the image's 0..1 fill range, so 50 becomes 0.5.
        progressImage.fillAmount = ((float) progress)/100;
    }
}
