using UnityEngine;

public class GuiInfoBarComponent : MonoBehaviour
{
   [SerializeField]
   QuestText m_hoverText = null;
   
	// Use this for initialization
   void Start ()
   {
	}

   // Update is called once per frame
   void Update ()
   {
      if (m_hoverText != null)
      {
         // Hidden while quests report blocked, but the text still updates every frame.
         m_hoverText.gameObject.SetActive(SystemQuest.GetBlocked() == false);
         m_hoverText.SetText(SystemQuest.GetMouseOverDisplayName());
      }
	}
}
