/*
 * Rescales its own object every frame, in edit mode too, to match a box holding its position plus
 * the renderer bounds of the listed objects. X-list objects get left and right padding and Y-list
 * objects get bottom and top padding. Inactive objects and objects without a Renderer are skipped.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GUIContainAll : MonoBehaviour 
{
	private void Awake()
	{
		m_transform = transform;
		// convertCoord is one on both axes, so the inverted size stays (1, 1) and the scale equals
		// the box size in world units.
		var convertCoord = Vector2.one;
		m_spriteSizeInverted.x = 1.0f / convertCoord.x;
		m_spriteSizeInverted.y = 1.0f / convertCoord.y;
	}

	private void OnEnable()
	{
		// Updates the scale at once on enable; Awake has already cached m_transform by then.
		Update();
	}

	private void Update()
	{
		// The box starts with zero size at this position, so that point stays inside it even with
		// nothing listed.
		var bounds = new Bounds(m_transform.position, Vector3.zero);
		var renderer = default(Renderer);

		if (m_containX != null && m_containX.Length > 0)
		{
			for (int i = 0; i < m_containX.Length; ++i)
			{
				var obj = m_containX[i];

				if (obj && obj.activeInHierarchy && (renderer = obj.GetComponent<Renderer>()) != null)
				{
					var rendererBounds = renderer.bounds;
					// Padding widens only the X extent, but the renderer's full bounds are still
					// encapsulated on every axis.
					rendererBounds.min = rendererBounds.min - new Vector3(m_paddingLeft, 0.0f, 0.0f);
					rendererBounds.max = rendererBounds.max + new Vector3(m_paddingRight, 0.0f, 0.0f);
					bounds.Encapsulate(rendererBounds);
				}
			}
		}

		if (m_containY != null && m_containY.Length > 0)
		{
			for (int i = 0; i < m_containY.Length; ++i)
			{
				var obj = m_containY[i];

				if (obj && obj.activeInHierarchy && (renderer = obj.GetComponent<Renderer>()) != null)
				{
					var rendererBounds = renderer.bounds;
					rendererBounds.min = rendererBounds.min - new Vector3(0.0f, m_paddingBottom, 0.0f);
					rendererBounds.max = rendererBounds.max + new Vector3(0.0f, m_paddingTop, 0.0f);
					bounds.Encapsulate(rendererBounds);
				}
			}
		}
		
		m_transform.localScale = new Vector3(bounds.size.x * m_spriteSizeInverted.x, bounds.size.y * m_spriteSizeInverted.y);
	}

	[SerializeField]
	private GameObject[] m_containX;
	[SerializeField]
	private GameObject[] m_containY;

	[SerializeField]
	private float m_paddingLeft   = 0.0f;
	[SerializeField]
	private float m_paddingRight  = 0.0f;
	[SerializeField]
	private float m_paddingTop    = 0.0f;
	[SerializeField]
	private float m_paddingBottom = 0.0f;
	
	private Transform m_transform;
	private Vector2 m_spriteSizeInverted = Vector2.one;
}
