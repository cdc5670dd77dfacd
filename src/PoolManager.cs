/*
 * Reuses pickups and effects instead of making new ones. Each Put method takes an object of one
 * prefab from the pool, places and activates it, sets it up and returns its component. Objects go
 * back by becoming inactive, and TakeFromPool matches them to a prefab by the name Instantiate
 * gave them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PoolManager : MonoBehaviour {
	public GameObject coinPrefab;
	public GameObject soulPrefab;
	public GameObject heartPrefab;
	public GameObject healthGlobePrefab;
	public GameObject zaerieExplosionPrefab;
	public GameObject floatingTextPrefab;
	public List<GameObject> pooledObjects = new List<GameObject>();

	public virtual Coin PutCoinAtPosition(Vector3 position, int value) {
		Coin coin = (Coin)TakeFromPool(coinPrefab, position).GetComponent(typeof(Coin));
		coin.value = value;
		return coin;
	}

	public virtual Soul PutSoulAtPosition(Vector3 position, Hero hero) {
		Soul soul = (Soul)TakeFromPool(soulPrefab, position).GetComponent(typeof(Soul));
		soul.Init(hero);
		return soul;
	}

	public virtual Heart PutHeartAtPosition(Vector3 position) {
		return (Heart)TakeFromPool(heartPrefab, position).GetComponent(typeof(Heart));
	}

	public virtual HealthGlobe PutHealthGlobeAtPosition(Vector3 position) {
		return (HealthGlobe)TakeFromPool(healthGlobePrefab, position).GetComponent(typeof(HealthGlobe));
	}

	public virtual ZaerieExplosion PutZaerieExplosionAtPosition(Vector3 position) {
		ZaerieExplosion explosion = (ZaerieExplosion)TakeFromPool(zaerieExplosionPrefab, position).GetComponent(typeof(ZaerieExplosion));
		// Explosions are always set up for the first hero.
		explosion.Init(MyUI.GetUI().gameInfo.heroes[0]);
		return explosion;
	}

	public virtual FloatingText PutFloatingTextAtPosition(Vector3 position) {
		return (FloatingText)TakeFromPool(floatingTextPrefab, position).GetComponent(typeof(FloatingText));
	}

	// An inactive pooled object (PooledObject.AddToPool) made from the same prefab is reused; otherwise a new one is made.
	GameObject TakeFromPool(GameObject prefab, Vector3 position) {
		GameObject g = null;
		// Drops entries whose objects were destroyed, so the search never touches a dead object.
		pooledObjects.RemoveAll(o => !o);
		foreach (GameObject o in pooledObjects) {
			// Instantiate names a copy of prefab X "X(Clone)", so this picks an idle copy of the
			// same prefab; a renamed copy is never reused.
			if (!o.activeSelf && o.name == prefab.name + "(Clone)") {
				g = o;
				break;
			}
		}
		if (!g) {
			g = (GameObject)Instantiate(prefab, position, Quaternion.identity);
			// Ensures a PooledObject component, which Heart uses to return itself.
			if (!g.GetComponent(typeof(PooledObject))) g.AddComponent(typeof(PooledObject));
			pooledObjects.Add(g);
		}
		g.transform.position = position;
		g.SetActive(true);
		return g;
	}
}
