/*
 * Holds the game camera and wind settings behind static accessors and spawns ocean particle
 * prefabs around the view. Each frame it recomputes the wind velocity, then, for each particle
 * entry, asks SystemTime whether a span drawn from its frequency range has passed; if so it clones
 * the prefab at a random point near the camera and re-randomises that range.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemGame : Singleton<SystemGame>
{
   [SerializeField]
   Camera m_gameCamera = null;
   [SerializeField]
   float m_windSpeed = 100.0f;
   [SerializeField]
   float m_windAngle = -35.0f;
   Vector2 m_windVelocity = Vector2.zero;
   [SerializeField]
   List<OceanParticle> m_particles = new List<OceanParticle>();
   
   [System.Serializable]
   class OceanParticle
   {
      public GameObject m_prefab = null;
      public MinMaxRange m_frequency = new MinMaxRange(1.0f, 2.0f);
   }

   public static float GetWindSpeed()
   {
      return Get.m_windSpeed;
   }

   public static float GetWindAngle()
   {
      return Get.m_windAngle;
   }

   public static Vector2 GetWindVelocity()
   {
      return Get.m_windVelocity;
   }

   public static Camera GetGameCamera()
   {
      return Get.m_gameCamera;
   }

   // Use this for initialization
   void Start ()
   {
      // Rotates a vector of length m_windSpeed along +x by m_windAngle degrees about z; with 100
      // and -35 this gives roughly (81.9, -57.4).
      m_windVelocity = Quaternion.Euler(0.0f, 0.0f, m_windAngle) * new Vector2(m_windSpeed, 0.0f);
   }
	
	// Update is called once per frame
	void Update ()
   {
      // Recomputed every frame so changes to speed or angle take effect at once.
      m_windVelocity = Quaternion.Euler(0.0f, 0.0f, m_windAngle) * new Vector2(m_windSpeed, 0.0f);
      foreach (OceanParticle particle in m_particles)
      {
         if (SystemTime.TimePassed((float)particle.m_frequency) && particle.m_prefab != null)
         {
            // Viewport coordinates from -1 to 2 cover the visible screen plus one screen width or
            // height beyond each edge.
            var clone = Instantiate(particle.m_prefab, (Vector2)m_gameCamera.ViewportToWorldPoint(new Vector2(Random.Range(-1.0f, 2.0f), Random.Range(-1.0f, 2.0f))), Quaternion.identity);
            clone.transform.parent = transform;
            particle.m_frequency.Randomise();
         }
      }
	}
}
