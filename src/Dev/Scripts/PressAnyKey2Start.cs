/*
 * On the first key press, it shatters every assigned brick with its break effect, then destroys
 * this object so that this happens only once.
 */
using UnityEngine;

public class PressAnyKey2Start : MonoBehaviour
{
    public GameObject[] Bricks;

    void Update()
    {
        if (Input.anyKeyDown)
        {
            foreach(GameObject brick in Bricks)
            {
                brick.GetComponent<Destructable>().BreakEffect();
            }
            Destroy(gameObject);
        }
    }
}
