/*
 * Keeps a scrolling, time-stamped list of game events for one hero and draws it as two GUIText
 * columns, descriptions and times, with an icon per row. Callers add or edit entries, and static
 * helpers colour names by looking up each type's fontColor. Entries are refreshed on screen only
 * while the log's GameObject is active. ShowCombatLog rebuilds the display before opening, so
 * nothing added while hidden is lost.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CombatLog : MonoBehaviour {
	public List<CombatLogEvent> events = new List<CombatLogEvent>();
	
	public Hero hero;
	
	public GUITexture background;
	public int smallKeysObtained;
	/// <summary>
	/// Running coin total for the current merged pickup line. CoinTriggerHandler reads it to spot
	/// that line and updates it when merging.
	/// </summary>
	public int coinsObtained;
	public GUIText times;
	/// <summary>
	/// While this is true, AddEntry drops every new entry and returns null.
	/// </summary>
	public bool isLocked;
	public GameObject lastWeaponUsed;
	public GameObject lastGameObjectHit;
	/// <summary>
	/// Weapon damage is stored here for callers to read or change.
	/// </summary>
	public int weaponDamageDealt;
	
	public GameObject iconGroupPrefab;
	public GameObject iconGroupContainer;
	/// <summary>
	/// These are the per-row icon slots. UpdateGUIText reads them in reverse order, so there must
	/// be at least as many groups as events.
	/// </summary>
	public List<CombatLogIconGroup> iconGroups = new List<CombatLogIconGroup>();
	
	public Texture acidCloudTrapTexture;
	public Texture acidCloudTexture;
	public Texture archerArrowTexture;
	public Texture archerTexture;
	public Texture archerTextureLeft;
	public Texture axeTexture;
	public Texture coinTexture;
	public Texture conductorTexture;
	public Texture conductorTextureLeft;
	public Texture creatureFlameTexture;
	public Texture doorTexture;
	public Texture emeraldDaggerTexture;
	public Texture fireMageTexture;
	public Texture fireMageTextureLeft;
	public Texture fireMageFlameBallTexture;
	public Texture flailKnightTexture;
	public Texture flamethrowerTexture;
	public Texture grenadeTexture;
	public Texture healthGlobeTexture;
	public Texture healthPotionTexture;
	public Texture heartTexture;
	public Texture heroTexture;
	public Texture heroTextureLeft;
	public Texture hydraTexture;
	public Texture iceWandTexture;
	public Texture jazzaTexture;
	public Texture katanaTexture;
	public Texture leaperTexture;
	public Texture leaperTextureLeft;
	public Texture lightningTexture;
	public Texture monsterExclaimTexture;
	public Texture mrBiggunsTexture;
	public Texture ogreTexture;
	public Texture pinwheelTexture;
	public Texture plusTexture;
	public Texture questGiverTexture;
	public Texture questGiverTextureLeft;
	public Texture rightArrowTexture;
	public Texture rocketLauncherTexture;
	public Texture shieldTexture;
	public Texture skullTexture;
	public Texture smallKeyTexture;
	public Texture soulTexture;
	public Texture spikedClubTexture;
	public Texture spikesTexture;
	public Texture stealthTexture;
	public Texture treasureChestTexture;
	public Texture vsyncTerminalTexture;
	public Texture wallTexture;
	public Texture waypointTexture;
	public Texture zaerieTexture;
	
	[NonSerialized]
	public static int TextureType_Left = 1;
	
	// this method wraps the given text with the specified format, we use it for taking damage
	public static string WrapTextWithDamageReceivedColor ( string t ){
		return "<color=#d80000>"+t+"</color>";
	}
	
	// gives the texture based on its string
	public Texture GetTextureFromString ( string s, int textureType ){
		Texture texture = null;
		switch( s ){
			case "Hydra": texture = hydraTexture;
			break;
			case "Mr Bigguns": texture = mrBiggunsTexture;
			break;
			case "Archer": texture = textureType == TextureType_Left ? archerTextureLeft : archerTexture;
			break;
			case "Conductor": texture = textureType == TextureType_Left ? conductorTextureLeft : conductorTexture;
			break;
			case "Flail Knight": texture = textureType == TextureType_Left ? flailKnightTexture : flailKnightTexture;
			break;
			case "Fire Mage": texture = textureType == TextureType_Left ? fireMageTextureLeft : fireMageTexture;
			break;
			case "Leaper": texture = textureType == TextureType_Left ? leaperTextureLeft : leaperTexture;
			break;
			case "Ogre": texture = textureType == TextureType_Left ? ogreTexture : ogreTexture;
			break;
			case "Zaerie": texture = textureType == TextureType_Left ? zaerieTexture : zaerieTexture;
			break;
			// weapons
			case "Axe": texture = axeTexture;
			break;
			case "Emerald Dagger": texture = emeraldDaggerTexture;
			break;
			case "Flamethrower": texture = flamethrowerTexture;
			break;
			case "Grenades": texture = grenadeTexture;
			break;
			case "Ice Wand": texture = iceWandTexture;
			break;
			case "Katana": texture = katanaTexture;
			break;
			case "Rocket Launcher": texture = rocketLauncherTexture;
			break;
			case "Spiked Club": texture = spikedClubTexture;
			break;
		}
		return texture;
	}
	
	// gives the hex color code for each string passed in
	public static string GetHexColorFromString ( string s ){
		string hex = String.Empty;
		switch( s ){
			// pickups
			case "Health Globe": hex = HealthGlobe.fontColor;
			break;
			case "Health Potion": hex = HealthPotion.fontColor;
			break;
			case "Anti-stun Potion": hex = AntiStunPotion.fontColor;
			break;
			// monsters
			case "Hydra": hex = Hydra.fontColor;
			break;
			case "Mr Bigguns": hex = RhinoCat.fontColor;
			break;
			case "Archer": hex = Archer.fontColor;
			break;
			case "Conductor": hex = Conductor.fontColor;
			break;
			case "Fire Mage": hex = FireMage.fontColor;
			break;
			case "Flail Knight": hex = FlailKnight.fontColor;
			break;
			case "Leaper": hex = Leaper.fontColor;
			break;
			case "Ogre": hex = Ogre.fontColor;
			break;
			case "Zaerie": hex = Zaerie.fontColor;
			break;
			// weapons
			case "Axe": hex = Axe.fontColor;
			break;
			case "Emerald Dagger": hex = EmeraldDagger.fontColor;
			break;
			case "Flamethrower": hex = Flamethrower.fontColor;
			break;
			case "Grenades": hex = BaseballGrenade.fontColor;
			break;
			case "Ice Wand": hex = IceWand.fontColor;
			break;
			case "Katana": hex = Katana.fontColor;
			break;
			case "Rocket Launcher": hex = RocketLauncher.fontColor;
			break;
			case "Spiked Club": hex = SpikedClub.fontColor;
			break;
			// other
			case "Lady Tallowmere": hex = QuestGiver.fontColor;
			break;
			case "Versionia": hex = Versionia.fontColor;
			break;
			case "Spike Trap": hex = Spikes.fontColor;
			break;
			// default
			default: hex = "#ffffff";
			break;
		}
		return hex;
	}
	
	// gives the given string a hex color tag based on what the string name actually is
	public static string FormatStringWithColorTag ( string s ){
		// Wraps the text in a colour tag, so unknown names come back tagged white.
		string hex = GetHexColorFromString(s);
		if( hex.Length == 0 ){
			return s;
		}else{
			return "<color="+hex+">"+s+"</color>";
		}
	}
	
	// last entry
	public string GetLastEntry (){
		// This reads the element at Count-1, so the log must hold at least one event.
		return events[events.Count-1].description;
	}
	public CombatLogEvent GetLastEvent (){
		return events[events.Count-1];
	}
	
	// remove the first entry
	public void TruncateEntries (){
		// Only the oldest entry is dropped on each add, so the list stays at 50 once full, because
		// each add goes past the cap by exactly one.
		if( events.Count > 50 ){
			events.RemoveAt( 0 );
		}
	}
	
	// add entry
	public CombatLogEvent AddEntry ( string description ){
		if( !isLocked ){
			CombatLogEvent newEvent = new CombatLogEvent();
			newEvent.description = description;
			// Adding the time from the earlier saved game keeps timestamps counting on across a
			// reload instead of restarting at zero.
			newEvent.time = Time.timeSinceLevelLoad;
			if( hero ){
				newEvent.time += hero.timeElapsedFromPreviousSavedGame;
			}
			events.Add( newEvent );
			TruncateEntries();
			// A hidden log skips the redraw; ShowCombatLog rebuilds it when opened.
			if( gameObject && gameObject.activeSelf ){
				UpdateGUIText();
			}
			return newEvent;
		}
		return null;
	}
	public CombatLogEvent AddEntryWithTextures ( string description, Texture texture1, Texture texture2, Texture texture3 ){
		// The texture is set only when AddEntry succeeded; a locked log returns null here.
		CombatLogEvent newEvent = AddEntry( description );
		if( newEvent != null ){
			newEvent.texture1 = texture1;
			newEvent.texture2 = null;
			newEvent.texture3 = null;
		}
		if( gameObject && gameObject.activeSelf ){
			UpdateGUIText();
		}
		return newEvent;
	}
	public void EditLastEntry ( string newDescription ){
		CombatLogEvent lastEvent = GetLastEvent();
		lastEvent.description = newDescription;
		// Editing moves the entry's timestamp to now, so a merged line shows the time of its
		// latest update.
		lastEvent.time = Time.timeSinceLevelLoad;
		if( hero ){
			lastEvent.time += hero.timeElapsedFromPreviousSavedGame;
		}
		if( gameObject.activeSelf ){
			UpdateGUIText();
		}
	}
	
	// shows the combat log
	public void ShowCombatLog (){
		hero.ui.cornerGUIs.SetActive(false);
		Rect inset = background.pixelInset;
		// Stretches the background to cover the whole screen at its current size.
		inset.height = Screen.height;
		inset.width = Screen.width;
		background.pixelInset = inset;
		// The redraw must come before activation, because entries added while hidden never
		// refreshed the text.
		UpdateGUIText();
		gameObject.SetActive( true );
	}
	
	// hides the combat log
	public void HideCombatLog (){
		hero.ui.cornerGUIs.SetActive(true);
		gameObject.SetActive( false );
	}
	
	// updates the gui text and icons for this combat log
	public void UpdateGUIText (){
		// Both columns are rebuilt from scratch on every call, so the work grows with the number
		// of events, up to the 50-entry cap.
		GetComponent<GUIText>().text = String.Empty;
		times.text = String.Empty;
		// Rows map to icon groups in reverse: with 3 events, the oldest uses group 2 and the
		// newest uses group 0.
		int index = events.Count-1;
		foreach( CombatLogEvent logEvent in events ){
			GetComponent<GUIText>().text += "\n"+logEvent.description;
			// An empty description still gets a blank time line, which keeps the two columns lined
			// up row for row.
			if( logEvent.description.Length > 0 ){
				// The stored time in seconds is split into hours, minutes and seconds, and each
				// part is padded to two digits, so 5 becomes "05".
				HoursMinsSecs t = HoursMinsSecs.CreateFromFloat(logEvent.time);
				string hrsString = t.hours.ToString();
				if( hrsString.Length == 1 ){
					hrsString = "0"+hrsString;
				}
				string minsString = t.mins.ToString();
				if( minsString.Length == 1 ){
					minsString = "0"+minsString;
				}
				string secsString = t.secs.ToString();
				if( secsString.Length == 1 ){
					secsString = "0"+secsString;
				}
				times.text += "\n"+hrsString+":"+minsString+":"+secsString;
			}else{
				times.text += "\n";
			}
			CombatLogIconGroup iconGroup = iconGroups[index];
			// Only the first icon of each group is shown or hidden here. An event without a
			// texture hides any icon left over from an earlier redraw.
			if( logEvent.texture1 ){
				iconGroup.icon1.texture = logEvent.texture1;
				if( !iconGroup.icon1.gameObject.activeSelf ){
					iconGroup.icon1.gameObject.SetActive( true );
				}
			}else if( iconGroup.icon1.gameObject.activeSelf ){
				iconGroup.icon1.gameObject.SetActive( false );
			}
			index--;
		}
	}
}
