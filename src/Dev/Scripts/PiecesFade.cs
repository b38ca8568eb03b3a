using UnityEngine;

public class PiecesFade : MonoBehaviour
{
    [SerializeField]
    private float fadeSpeed = 1f;
    public bool trigger;

    // Start is called before the first frame update
    void Start()
    {
        trigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (trigger)
        {
            Color c = GetComponent<SpriteRenderer>().color;
            // At fadeSpeed 1 an opaque piece turns invisible in one second, before Destructable
            // destroys it at two.
            c.a -= fadeSpeed * Time.deltaTime;
            GetComponent<SpriteRenderer>().color = c;
        }
    }
}
