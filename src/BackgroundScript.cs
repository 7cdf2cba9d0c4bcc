/*
 * Scrolls a renderer's main texture by setting its offset in proportion to elapsed time.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour
{
    //Unity Inspector Variables
    [SerializeField] Renderer bgRenderer;
    [SerializeField] float scrollY = 0.5f;
    [SerializeField] float scrollX = 0.5f;

    void Update()
    {
        // Example: speeds of 0.5 at 4 seconds give an offset of (2, 2).
        float tempScrollY = scrollY * Time.time;
        float tempScrollX = scrollX * Time.time;

        bgRenderer.material.mainTextureOffset = new Vector2(tempScrollX, tempScrollY);
    }
}
