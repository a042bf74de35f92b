/*
 * Camera image effect that draws each frame through a shader material with point filtering. The
 * shader gets a cell size derived from the camera's orthographic view. If the platform or shader
 * is unsupported, the frame is copied unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

[AddComponentMenu("Image Effects/Nokia 3310")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class EffectNokia3310 : PostEffectsBase
{
	[SerializeField]
	private Shader m_shader;
	private Material m_material;

	[SerializeField]
	private float m_pixelSize = 1.0f;

	public override bool CheckResources() 
	{
		CheckSupport(false);

		m_material = CheckShaderAndCreateMaterial(m_shader, m_material);

		if (!isSupported)
		{
			ReportAutoDisable();
		}

		return isSupported;
	}

    void OnRenderImage(RenderTexture _source, RenderTexture _destination)
    {
        // Runs every frame, so the material is checked before each use; on failure the plain copy
        // still fills the destination.
        if (CheckResources() == false)
        {
            Graphics.Blit(_source, _destination);
            return;
        }

        // Point filtering keeps texel edges hard instead of blending them.
        _source.filterMode = FilterMode.Point;

        if (_destination != null)
        {
            _destination.filterMode = FilterMode.Point;
        }

        // Fallback sizes, used only when no Camera is found.
        var sizeX = 0.01f;
        var sizeY = 0.01f;

        var camera = GetComponent<Camera>();
        if (camera != null)
        {
            // orthographicSize * 2 is the visible height in world units. With m_pixelSize 1, size
            // 5 and aspect 2, sizeY is 0.1 and sizeX is 0.05, so each cell is one world unit on
            // both axes.
            sizeY = m_pixelSize / (camera.orthographicSize * 2.0f);
            sizeX = sizeY / camera.aspect;
        }

        m_material.SetFloat("sizeX", sizeX);
        m_material.SetFloat("sizeY", sizeY);

        Graphics.Blit(_source, _destination, m_material);
    }

    void Update()
	{

	}
}
