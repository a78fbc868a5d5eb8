/*
 * Draws the static health value as hearts of five points each; with health 12, the first two
 * images get the full sprite 5, the third gets sprite 2 and the rest get sprite 0.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public class LokaleUI : MonoBehaviourPunCallbacks
{
    public List<Sprite> HealthSprites;
    
    public List<Image> HealthBarImages;

    public static int health;

    void Update()
    {
        for (int i = 0; i < HealthBarImages.Count; i++)
        {
            if (health / 5 >= i + 1)
            {
                HealthBarImages[i].sprite = HealthSprites[5];
            }
            else if ((health / 5 + 1) >= i + 1)
            {
                HealthBarImages[i].sprite = HealthSprites[health - (health / 5 * 5)];
            }
            else
            {
                HealthBarImages[i].sprite = HealthSprites[0];
            }
        }
    }
}
