// Stand-in for Unity's standard assets image-effect base: it checks support and makes the
// effect's material from its shader, and an effect that can't run disables itself.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class PostEffectsBase : MonoBehaviour
	{
		protected bool isSupported = true;

		public virtual bool CheckResources()
		{
			return isSupported;
		}

		protected bool CheckSupport(bool needDepth)
		{
			isSupported = SystemInfo.supportsImageEffects;
			return isSupported;
		}

		protected Material CheckShaderAndCreateMaterial(Shader shader, Material material)
		{
			if (shader == null)
			{
				isSupported = false;
				return null;
			}
			return material != null && material.shader == shader ? material : new Material(shader);
		}

		protected void ReportAutoDisable()
		{
			Debug.LogWarning("The image effect " + GetType().Name + " has been disabled as it's not supported on the current platform.");
			enabled = false;
		}
	}
}
