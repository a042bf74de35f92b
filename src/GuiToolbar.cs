/*
 * Toolbar GUI script with no members beyond its GuiScript base.
 */
using UnityQuest;

public class GuiToolbar : GuiScript 
{
}
