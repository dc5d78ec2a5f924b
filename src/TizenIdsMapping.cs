/*
 * Maps store product ids to numeric item ids in both directions through one dictionary. Awake
 * fills the table and publishes the shared instance, so lookups through instance only work after
 * Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TizenIdsMapping : MonoBehaviour {
	private Dictionary<string, string> tizenIdsDict;
	
	[NonSerialized]
	public static TizenIdsMapping instance;

	public virtual void Awake() {
		tizenIdsDict = new Dictionary<string, string>{
			{"com.valmeria.epic.unlockbutcherius", "000000596040"},
			{"com.valmeria.epic.unlockchainus", "000000596041"},
			{"com.valmeria.epic.unlockdislikus", "000000596042"},
			{"com.valmeria.epic.unlocketeceterus", "000000596043"},
			{"com.valmeria.epic.unlockminotaurus", "000000596045"},
			{"com.valmeria.epic.unlockplatformus", "000000596044"},
			{"com.valmeria.epic.unlockzius", "000000596046"}
		};
		instance = this;
	}

	/// <summary>
	/// The indexer throws KeyNotFoundException for a product id that is not in the table.
	/// </summary>
	public virtual string getItemIdFromProductId( string productId ) {
		return tizenIdsDict[productId];
	}

	/// <summary>
	/// Reverse lookup scans every entry and returns the first match. It returns an empty string
	/// when no entry has the item id.
	/// </summary>
	public virtual string getProductIdFromItemId( string itemId ) {
		foreach(string productId in tizenIdsDict.Keys) {
			if(tizenIdsDict[productId] == itemId) {
				return productId;
			}
		}
		return string.Empty;
	}
}
