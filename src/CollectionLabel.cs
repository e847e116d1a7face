/*
 * Maps a collection name to its effect text and shows it on this object's label. Each dictionary
 * key is a semicolon-separated list of collection names that share one effect, and the table is
 * built on the first call.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionLabel : MonoBehaviour {

	Dictionary<string,string> collectionEffectTextDic;

	UILabel label;
	public void ShowCollectionText(string collectionName){
		if (collectionEffectTextDic == null) {
			collectionEffectTextDic = new Dictionary<string, string>();
			collectionEffectTextDic.Add("grenade02;goldNugget;emerald;whiteHouse;supremeLordoftheRings;","Base amount of Armor : +2 sec");
			collectionEffectTextDic.Add("level1;level2;level3;level4;level6;level7;level8;level9;level11;level12;level13;level14;bullet;medal01;pistolBullet;shield04;shield05;shield06;can;submachineGun;oilBarrels;medal07;medal08;goldBullion;nuclearWarhead;diamond;token;dragonJade;oilPainting;holyGrail;","Base amount of War Tax : -2 sec");
			collectionEffectTextDic.Add("dogTag;cigarette;antique;lotsOfDollors;palace;","Base amount of Coffers :+25 coins");
			collectionEffectTextDic.Add("level5;level10;level15;chocolate;shield02;shield03;bear;medal05;medal06;skull;redWine;LincolnSedan;chest;treasures;earth;grenade01;cross;tank;cigar;goldenAK;","Base amount of Elite : +1 sec");
			collectionEffectTextDic.Add("lighter;compass;bomb;whiskey;missile01;","Base amount of Express : +1%");
			collectionEffectTextDic.Add("headHelmet;medal04;sapphire;oil;gamepad;","Base amount of Treasure Hunter : +1%");
			collectionEffectTextDic.Add("pistol;medal02;cannon;villa;crown;","Base amount of Gladiator : +1%");
			collectionEffectTextDic.Add("shield01;medal03;ruby;medal09;ring;","Base amount of Heavy Bomb : +1%");
			collectionEffectTextDic.Add("helmet;shield07;missile02;sabre;ufo;","Base amount of Restless : +1%");
			collectionEffectTextDic.Add("buckler;kettle;dagger;jewelry;aircraft;","Base amount of Airborne : +2 coins");
		}

		if (label == null) {
			label=gameObject.GetComponent<UILabel>();		
		}
		foreach (string key in collectionEffectTextDic.Keys) {

			// Split turns a key into its separate names; Find returns null when collectionName is
			// not among them.
			List<string> list = new List<string>(key.Split(';'));
			string value = list.Find((string obj) => {
				return obj.Equals(collectionName);
			});
			if(value!=null){
				string text=string.Empty;
				// TryGetValue reads the text under the matched key; the first key that lists the
				// name wins, and the loop stops.
				collectionEffectTextDic.TryGetValue(key, out text);
				label.text = text;
				break;
			}
			// Runs only for keys without a match, so the label stays empty when no key lists the
			// name, and a later match overwrites it.
			label.text = string.Empty;
		}
	}
	
}
