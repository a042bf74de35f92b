/*
 * Keeps one main object across scenes and, on its first Awake, clones the game object of each
 * component in m_systems as its child. A later copy destroys its own game object, and level-load
 * handling runs only on the kept instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SystemMain : Singleton<SystemMain>
{
   [SerializeField]
   List<Component> m_systems = null;
   
   public SystemMain ()
   {
   }

   void Awake()
   {
      SetSingleton(false);
      if (Instance != null && Instance != this)
      {
         Destroy(gameObject);
         return;
      }

      DontDestroyOnLoad(this);
      OnGameStart();
      OnLevelLoad();
   }
   
   void Start ()
   {
   }

   void OnLevelWasLoaded(int level)
   {
      if (Instance != null && Instance != this)
      {
         return;
      }
      
      OnLevelLoad();
   }

   // Update is called once per frame
   void Update ()
   {
   }

   void OnGameStart()
   {
      foreach (Component system in m_systems)
      {
         var clone = Instantiate(system.gameObject).transform;
         // Copying the source name drops the "(Clone)" suffix Unity adds to instantiated objects.
         clone.name = system.name;
         clone.parent = transform;
      }
   }

   void OnLevelLoad()
   {
   }
}
