/*
 * Clicking this object's collider asks hc to show a video ad.
 */
using UnityEngine;

public class OpenAds : MonoBehaviour
{
    public HandleCollision hc;

    private void OnMouseDown()
    {
        hc.showVideoAds();
    }
}
