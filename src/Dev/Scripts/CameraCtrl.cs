/*
 * Keeps the camera between the two heroes and zoomed out far enough to show both. Each frame it
 * eases its position toward their midpoint and its orthographic size toward their distance, both
 * scaled by frame time.
 */
using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public float followSpeed = 1f, zoomSpeed = 1f;
    private GameController gameCtrl;
    private float targetSize;
    private Vector2 targetPosition;

    void Start()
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
    void Update()
    {
        Vector2 position0 = gameCtrl.heros[0].GetComponent<Rigidbody2D>().position;
        Vector2 position1 = gameCtrl.heros[1].GetComponent<Rigidbody2D>().position;
        float distanceBetween = Vector2.Distance(position0, position1);
        targetPosition = (position0 + position1) / 2f;
        Vector2 position = Vector2.Lerp(new Vector2(transform.position.x, transform.position.y), targetPosition, followSpeed * Time.deltaTime);
        // The size never goes below 7: heroes 3 apart give 7, heroes 12 apart give 12.
        targetSize = (distanceBetween <= 7f ? 7f : distanceBetween);
        // A fixed z of -10 means only x and y follow the heroes.
        transform.position = new Vector3(position.x, position.y, -10f);
        GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, targetSize, zoomSpeed * Time.deltaTime);
    }
}
