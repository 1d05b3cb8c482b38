/*
 * Finds objects whose circles overlap a given circle using distance checks over ObjectManager's
 * lists, not physics colliders. It fills a caller-supplied array and returns how many it found.
 * Only the snake-body and power-up bits of the mask choose what is searched. Body objects are
 * checked first, then power-ups.
 */
using UnityEngine;

public class MyPhysics
{
    public static int OverlapCircleNonAlloc(Vector2 point, float radius, ExtendGameObject[] results, int layerMask)
    {
        int foundCount = 0; //number of found objects
        int WallLayerMask = 1 << LayerMask.NameToLayer("WallLayer");
        int SnakeHeadLayerMask = 1 << LayerMask.NameToLayer("SnakeHeadLayer");
        int SnakeBodyLayerMask = 1 << LayerMask.NameToLayer("SnakeBodyLayer");
        int CandyLayerMask = 1 << LayerMask.NameToLayer("CandyLayer");
        int LargeCandyLayerMask = 1 << LayerMask.NameToLayer("LargeCandyLayer");
        int PowerLayerMask = 1 << LayerMask.NameToLayer("PowerUpsLayer");

        // Requires every bit of the body layer mask to be set in layerMask.
        if ((layerMask & SnakeBodyLayerMask) == SnakeBodyLayerMask)
        {
            foreach (ExtendGameObject item in ObjectManager.Instance.bodyObjectList)
            {
                // Only items whose groupName is Scened are tested.
                if (item.groupName == GROUPNAME.Scened)
                {
                    // Items overlap when the squared centre distance is below (radius +
                    // colliderRadius)². For example, radius 10 and colliderRadius 5 match items
                    // closer than 15 units, a squared distance under 225. mainBehaviour is cast to
                    // SnakeBody, so each Scened item in bodyObjectList must carry one.
                    if (((Vector2)item.transform.position - point).sqrMagnitude < Mathf.Pow(radius + ((SnakeBody)item.mainBehaviour).colliderRadius, 2))
                    {
                        results[foundCount] = item;
                        foundCount++;
                        // Returns as soon as the array is full, so later matches, including every
                        // power-up, are left out. With a zero-length array, the first match throws
                        // IndexOutOfRangeException.
                        if (foundCount == results.Length)
                        {
                            return foundCount;
                        }
                    }
                }
            }
        }

        if ((layerMask & PowerLayerMask) == PowerLayerMask)
        {
            foreach (ExtendGameObject item in ObjectManager.Instance.pooledExtendObjects)
            {
                if (item.groupName == GROUPNAME.Scened)
                {
                    // Only these power-up types are cast to PowerUps and tested; other pooled
                    // objects are passed over.
                    if (item.objectType == OBJECTTYPE.POWERUPSCHANGESKIN ||
                        item.objectType == OBJECTTYPE.POWERUPSCHEST ||
                        item.objectType == OBJECTTYPE.POWERUPSCOIN ||
                        item.objectType == OBJECTTYPE.POWERUPSCOLORDIAMOND ||
                        item.objectType == OBJECTTYPE.POWERUPSDIAMOND ||
                        item.objectType == OBJECTTYPE.POWERUPSGROWUP ||
                        item.objectType == OBJECTTYPE.POWERUPSKEY ||
                        item.objectType == OBJECTTYPE.POWERUPSMOUTHUP ||
                        item.objectType == OBJECTTYPE.POWERUPSSPEEDUP ||
                        item.objectType == OBJECTTYPE.POWERUPSADDTIME ||
                        item.objectType == OBJECTTYPE.POWERUPSSPREADCANDY)
                    {
                        if (((Vector2)item.transform.position - point).sqrMagnitude < Mathf.Pow(radius + ((PowerUps)item.mainBehaviour).colliderRadius, 2))
                        {
                            results[foundCount] = item;
                            foundCount++;
                            if (foundCount == results.Length)
                            {
                                return foundCount;
                            }
                        }
                    }
                }
            }
        }

        return foundCount;
    }
}
