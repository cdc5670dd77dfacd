/*
 * Shows a controller button icon in a GUIText, swapping a PlayStation icon material for its Xbox
 * counterpart when the given hero uses Xbox input. With no material it restores the default font
 * and blanks the text. Start caches the hero, but the assign method uses the hero passed to it.
 */
using UnityEngine;

[System.Serializable]
public class FontManager : MonoBehaviour
{
	public Font defaultFont;
	
	/// <summary>
	/// The ps3 materials act as lookup keys: each is matched by reference and mapped to the xbox
	/// field in the same position below.
	/// </summary>
	public Material ps3UpMaterial;
	public Material ps3DownMaterial;
	public Material ps3LeftMaterial;
	public Material ps3RightMaterial;
	public Material ps3SelectMaterial;
	public Material ps3StartMaterial;
	public Material ps3TriangleMaterial;
	public Material ps3CircleMaterial;
	public Material ps3CrossMaterial;
	public Material ps3SquareMaterial;
	public Material ps3L1Material;
	public Material ps3L2Material;
	public Material ps3L3Material;
	public Material ps3R1Material;
	public Material ps3R2Material;
	public Material ps3R3Material;
	
	public Material xboxUpMaterial;
	public Material xboxDownMaterial;
	public Material xboxLeftMaterial;
	public Material xboxRightMaterial;
	public Material xboxBackMaterial;
	public Material xboxStartMaterial;
	public Material xboxYMaterial;
	public Material xboxBMaterial;
	public Material xboxAMaterial;
	public Material xboxXMaterial;
	public Material xboxLBMaterial;
	public Material xboxLTMaterial;
	public Material xboxL3Material;
	public Material xboxRBMaterial;
	public Material xboxRTMaterial;
	public Material xboxR3Material;
	
	public Hero hero;
	
	public virtual void Start ()
	{
		// Cached here only; AssignMaterialToGuiText reads its own parameter instead.
		hero = Hero.GetHero();
	}
	
	public virtual void AssignMaterialToGuiText(Material mat, GUIText gText, Hero h)
	{
		// Unity's object test sends both null and destroyed materials to the else branch.
		if (mat)
		{
			if (h.GetPlayerInputType() == LocalCoopSetupInputType.Xbox)
			{
				// A material that matches none of the ps3 fields, such as one that is already an
				// Xbox icon, passes through unchanged.
				Material m = mat;
				
				if (m == ps3UpMaterial)
					mat = xboxUpMaterial;
				else if (m == ps3DownMaterial)
					mat = xboxDownMaterial;
				else if (m == ps3LeftMaterial)
					mat = xboxLeftMaterial;
				else if (m == ps3RightMaterial)
					mat = xboxRightMaterial;
				else if (m == ps3SelectMaterial)
					mat = xboxBackMaterial;
				else if (m == ps3StartMaterial)
					mat = xboxStartMaterial;
				else if (m == ps3TriangleMaterial)
					mat = xboxYMaterial;
				else if (m == ps3CircleMaterial)
					mat = xboxBMaterial;
				else if (m == ps3CrossMaterial)
					mat = xboxAMaterial;
				else if (m == ps3SquareMaterial)
					mat = xboxXMaterial;
				else if (m == ps3L1Material)
					mat = xboxLBMaterial;
				else if (m == ps3L2Material)
					mat = xboxLTMaterial;
				else if (m == ps3L3Material)
					mat = xboxL3Material;
				else if (m == ps3R1Material)
					mat = xboxRBMaterial;
				else if (m == ps3R2Material)
					mat = xboxRTMaterial;
				else if (m == ps3R3Material)
					mat = xboxR3Material;
			}
		
			// Clearing the font lets the rich-text quad tag draw the material as one size-24 icon
			// in place of glyphs.
			gText.font = null;
			gText.material = mat;
			gText.text = "<quad material=1 size=24 x=0.0 y=0.0 width=1 height=1 />";
		}
		else
		{
			// The GUIText is left empty but ready for plain text in the default font.
			gText.font = defaultFont;
			gText.material = null;
			gText.text = string.Empty;
		}
	}
}
