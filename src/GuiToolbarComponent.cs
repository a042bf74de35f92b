using UnityEngine;

public class GuiToolbarComponent : MonoBehaviour
{
   [SerializeField]
   QuestText m_quitText = null;

   /// <summary>
   /// Sets the text of the toolbar's quit button.
   /// </summary>
   public void SetQuitText(string text)
   {
      m_quitText.SetText(text);
   }
}
