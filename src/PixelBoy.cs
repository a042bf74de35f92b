/*
 * Pixelates the image by blitting it into a point-filtered temporary buffer h pixels tall, with a
 * width fitted to the main camera's aspect.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/PixelBoy")]
public class PixelBoy : MonoBehaviour
{
	private int w = 720;
	public int h = 270;

	protected void Start()
	{
		if (!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
	}

	void Update()
	{
		float ratio = ((float)Camera.main.pixelHeight / (float)Camera.main.pixelWidth);
		// A 1920x1080 camera gives ratio 0.5625, so h 270 yields w 480.
		w = Mathf.RoundToInt(h / ratio);
	}

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		source.filterMode = FilterMode.Point;
		RenderTexture buffer = RenderTexture.GetTemporary(w, h, -1);
		buffer.filterMode = FilterMode.Point;
		Graphics.Blit(source, buffer);
		Graphics.Blit(buffer, destination);
		RenderTexture.ReleaseTemporary(buffer);
	}
}
