/*
 * Pays out a coin when a hero touches it. Every living hero in the game gets the coin's value and
 * a coin-icon glow. Only the hero who touched the coin gets the sound, the sparkles, the floating
 * text and the combat-log entry. The coin then goes back to its pool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoinTriggerHandler : MonoBehaviour {
	public Coin coin;
	
	public void OnTriggerEnter2D ( Collider2D coll  ){
		// Only Hero-tagged colliders count, and the hasBeenPickedUp check stops a second overlap
		// from paying the same coin again.
		if( coll.gameObject.tag == "Hero" && !coin.hasBeenPickedUp ){
			coin.hero = coll.gameObject.GetComponent<Hero>();
			foreach( Hero hero in coin.hero.ui.gameInfo.heroes ){
				if( hero.isAlive ){
					// This runs once per living hero, so the spin speeds up by three per hero:
					// with two living heroes it becomes 9 times the starting speed.
					coin.spinSpeed *= 3;
					coin.hasBeenPickedUp = true;
					hero.GiveCoins(coin.value);
					HeroCollectablesText.UpdateCoinText( hero );
					// Heroes who didn't touch the coin still get paid and glow, but they get no
					// sound, sparkles, text or log line.
					if( hero == coin.hero ){
						hero.ui.vm.PlaySoundEffect(coin.hero.coinSound);
						CoinPickupSparkles instance = ((GameObject)Instantiate(coin.pickupSparklesPrefab, transform.position, Quaternion.identity)).GetComponent<CoinPickupSparkles>();
						instance.Init( hero );
						FloatingText.CreateFloatingText( transform.position, "+"+coin.value+" "+(coin.value != 1 ? "Coins":"Coin"), FloatingText.CoinColor, coin.value != 1 ? 17 : FloatingText.CoinFontSize, hero );
						// COMBAT LOG - START
						CombatLog combatLog = hero.ui.combatLog;
						bool lastEntryIsThisPickup = combatLog.GetLastEntry() == "You picked up <color="+Coin.fontColor+">"+coin.value+" "+(coin.value != 1 ? "Coins" : "Coin")+"</color>.";
						bool lastEntryIsCoinsTotal = combatLog.GetLastEntry() == "You picked up <color="+Coin.fontColor+">"+combatLog.coinsObtained+" Coins</color>.";
						// Back-to-back pickups merge into one log line. For example, if the last
						// line is "1 Coin" and coinsObtained is 1, a 5-coin pickup makes the total
						// 6 and rewrites that line as "6 Coins".
						if( lastEntryIsThisPickup || lastEntryIsCoinsTotal ){
							combatLog.coinsObtained += coin.value;
							combatLog.EditLastEntry("You picked up <color="+Coin.fontColor+">"+combatLog.coinsObtained+" Coins</color>.");
						}else{
							combatLog.coinsObtained = coin.value;
							combatLog.AddEntryWithTextures("You picked up <color="+Coin.fontColor+">"+coin.value+" "+(coin.value != 1 ? "Coins" : "Coin")+"</color>.", combatLog.coinTexture, combatLog.plusTexture, combatLog.coinTexture);
						}
						// COMBAT LOG - END
					}
					hero.ui.coinIconGlow.Execute();
				}
			}
			// The coin is pooled after the loop, even when no hero was alive to be paid.
			coin.GetComponent<PooledObject>().AddToPool();
		}
	}
}
