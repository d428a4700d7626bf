/*
 * Scrolls a RawImage's texture by moving its UV rect by `speed` per second, while keeping the rect
 * size read in Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class RawImageScroll : MonoBehaviour
{
    public Vector2 speed;
    Rect rect;
    RawImage image;
    void Start()
    {
        image = GetComponent<RawImage>();
        rect = image.uvRect;
    }

    void LateUpdate()
    {
        // The offset builds up in the cached rect, so after 2 seconds at speed (0.5, 0) the UV x
        // has moved by 1.
        rect.position += speed * Time.deltaTime;
        image.uvRect = rect;
    }
}
