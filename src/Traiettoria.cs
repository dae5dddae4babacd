using UnityEngine;

public class Traiettoria : MonoBehaviour {

    public GameObject player;
    public GameObject dir;
    public GameObject PallaTraiettoria;
    private LineRenderer line;
    /// <summary>
    /// Circle radius used to preview where the ball would stop.
    /// </summary>
    private float radius;

    void Awake()
    {
        line = gameObject.GetComponent<LineRenderer>();
        line.enabled = true;
        line.useWorldSpace = true;
        line.sortingLayerName = "Player";
        line.sortingOrder = 0;
        line.startWidth = 4f;
        line.endWidth = 4f;
        // Puts the preview ball on layer 15 so the layer mask in the cast can include or skip it.
        PallaTraiettoria.layer = 15;
    }
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        // Radius is one unit smaller than the sprite's half-diagonal, so the cast circle is a
        // little narrower than the drawn ball.
        radius = PallaTraiettoria.GetComponent<SpriteRenderer>().bounds.extents.magnitude - 1f;
        RaycastHit2D hit;
        // The last argument is a layer mask: 9 is bits 0 and 3, so only layers 0 and 3 are hit.
        hit = Physics2D.CircleCast(player.transform.position, radius, (dir.transform.position - player.transform.position), Mathf.Infinity, 9);

        // With nothing hit, aimed into open space, the line stays where it last ended.
        if (hit.collider != null && hit.collider.tag != "PallaTraiettoria")
        {
            line.SetPosition(0, player.transform.position);
            // The centroid is the circle's centre at contact, so the line ends where the ball
            // would be.
            line.SetPosition(1, hit.centroid);
            PallaTraiettoria.transform.position = hit.centroid;
        }
    }
}
