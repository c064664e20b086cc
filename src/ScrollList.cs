using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollList : MonoBehaviour {
	// One child "item<i>" per entry of the player's item list, labelled with the ITEM_COUNT text and the count.
	public void Refresh() {
		List<int> itemList = MonoSingleton<MainManager>.Instance.GetUserInfo().itemList;
		string text = MonoSingleton<TextManager>.Instance.GetText(TextList.ITEM_COUNT);
		for (int i = 0; i < itemList.Count; i++) {
			GameObject item = new GameObject("item" + i);
			item.transform.SetParent(transform, false);
			item.AddComponent<Text>().text = string.Format(text, itemList[i]);
		}
	}
}
