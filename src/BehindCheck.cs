/*
 * Fades a sprite to half opacity while any collider overlaps its trigger and fades it back to full
 * once the overlap ends. It changes alpha by 3 per second and keeps the RGB read in Start.
 */
using UnityEngine;

public class BehindCheck : MonoBehaviour
{
    SpriteRenderer rend;
    private float minAlpha = 0.5f;
    private float currentalpha = 1f;
    public bool isBehind;

    float r;
    float g;
    float b;
    

    void Start()
    {
        rend = GetComponent<SpriteRenderer>();
        r = rend.color.r;
        g = rend.color.g;
        b = rend.color.b;
    }
    void FixedUpdate()
    {
        if (isBehind)
        {
            // The check runs before the subtraction, so alpha can dip just under 0.5 for one step
            // before the else branch pins it to minAlpha.
            if (currentalpha >= minAlpha)
            {
                currentalpha -= 3 * Time.deltaTime;
                rend.color = new Color(r, g, b, currentalpha);
            }
            else
            {
                rend.color = new Color(r, g, b, minAlpha);
            }
        }
        else
        {
            // Mathf.Min caps alpha at exactly 1, which ends the fade-in once it is reached.
            if (rend.color.a != 1)
            {
                currentalpha = Mathf.Min(currentalpha + 3 * Time.deltaTime, 1);
                rend.color = new Color(r, g, b, currentalpha);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // A single flag tracks overlap, so the first exit clears it even if another collider is
        // still inside.
        isBehind = true;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        isBehind = false;
    }
}
