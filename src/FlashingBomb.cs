/*
 * Makes a bomb blink by swapping its main texture between bombTexture and a generated 2×2
 * near-white texture while the component is enabled. CancelFlashingTexture stops the blinking and
 * leaves bombTexture showing.
 */
using UnityEngine;

public class FlashingBomb : MonoBehaviour {

    private Renderer myRenderer;

    public Texture2D bombTexture;

    private bool switched;
    private Texture2D texture;

    private GameObject powerVFX;

    void Awake()
    {
        texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        texture.SetPixel(0, 0, new Color(1.0f, 1.0f, 1.0f, 0.5f));
        texture.SetPixel(1, 0, Color.white);
        texture.SetPixel(0, 1, Color.white);
        texture.SetPixel(1, 1, Color.white);
        texture.Apply();

        myRenderer = GetComponent<Renderer>();

        switched = false;
    }

    void OnEnable()
    {
        // The first swap comes 0.17 s after enabling, then one every 0.08 s. Because switched
        // starts false, the first swap shows the white texture.
        InvokeRepeating("SwitchTextures", 0.17f, 0.08f);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    void SwitchTextures()
    {
        if (switched)
        {
            myRenderer.material.mainTexture = bombTexture;
            switched = false;
        }
        else
        {
            myRenderer.material.mainTexture = texture;
            switched = true;
        }

    }

    void OnDestroy()
    {
        // The texture and the renderer's own copy of its material are not freed with the bomb.
        Destroy(texture);
        Destroy(myRenderer.material);
    }

    public void CancelFlashingTexture()
    {
        myRenderer.material.mainTexture = bombTexture;
        // Disabling runs OnDisable, which cancels the repeating swap, so the bomb texture set
        // above stays.
        enabled = false;
    }
}
