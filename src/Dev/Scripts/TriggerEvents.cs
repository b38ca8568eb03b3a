/*
 * Reports a hero's trigger contacts to the game controller. Touching a Trap ends the level as a
 * loss. Entering or leaving a Protal raises or lowers the arrived count, which wins at two, and
 * moves the hero to layer 9 while inside and back to layer 8 after.
 */
using UnityEngine;

public class TriggerEvents : MonoBehaviour
{
    private GameController gameCtrl;
    private void Start()
    {
        GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
        if (gameController == null)
        {
            Debug.Log("GameController not found");
        }
        else
        {
            gameCtrl = gameController.GetComponent<GameController>();
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Trap"))
        {

            // Once an end has started, dead is set, so Over ignores later traps.
            gameCtrl.Over(false);
        }
        else if (collision.CompareTag("Protal"))
        {
            gameCtrl.arrivedCnt++;
            gameObject.layer = 9;
        }

    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Protal"))
        {
            gameCtrl.arrivedCnt--;
            gameObject.layer = 8;
        }
    }
}
