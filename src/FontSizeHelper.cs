/*
 * Cycles a GUI text scale through 1, 2 and 3 and saves it in PlayerPrefs under "FontScale". It
 * then resizes the hero's room-name text and background and the large menu's title, breadcrumb and
 * action texts by that factor. Start sets the scale back to 1.
 */
using UnityEngine;


[System.Serializable]
public class FontSizeHelper : MonoBehaviour
{
	[System.NonSerialized]
	public static int defaultFontSize = 16;
	public Hero hero;
	[System.NonSerialized]
	public static int fontScale = 1;
	
	public virtual void Start ()
	{
		fontScale = 1;
	}
	
	public virtual void IncrementFontSize ()
	{
		fontScale++;
		// Wraps around, so from 3 the next press gives 1.
		if (fontScale > 3)
			fontScale = 1;
		
		PlayerPrefs.SetInt("FontScale", fontScale);
		PlayerPrefs.Save();
		
		UpdateFontSizes();
	}
	
	public virtual void UpdateFontSizes ()
	{
		int newFontSize = defaultFontSize * fontScale;
		
		// Top panels
        hero.ui.roomName.GetComponent<GUIText>().fontSize = newFontSize;
        
		GUITexture roomNameBackground = hero.ui.roomName.GetComponent<RoomNumber>().background;
		// The height is negative and grows with the text, e.g. scale 2 gives -(32 + 17) = -49.
		roomNameBackground.pixelInset = new Rect(roomNameBackground.pixelInset.x,
													roomNameBackground.pixelInset.y,
													roomNameBackground.pixelInset.width,
													-((defaultFontSize * fontScale) + 17));
		hero.levelCreator.UpdateRoomNameGUI();
		
		// Massive GUI
		MassiveGui mg = hero.ui.massiveGui;
		mg.titleText.fontSize = 32 * fontScale;
		mg.titleTextShadow.fontSize = 32 * fontScale;
		mg.breadcrumbTrail.text.fontSize = 14 * fontScale;
		mg.breadcrumbTrail.textShadow.fontSize = 14 * fontScale;
		mg.actions.fontSize = 14 * fontScale;
		mg.actionsShadow.fontSize = 14 * fontScale;
		
		foreach (MassiveGuiCategory mgc in mg.categories)
		{
			foreach (MassiveGuiPanelItem mgpi in mgc.items)
			{
			}
		}
	}
	
}
