using System;
using System.Collections.Generic;

namespace Consts {
	/// <summary>
	/// These defaults are what a first launch gets when no save file can be read.
	/// </summary>
	[Serializable]
	public class UserInfo {
		// 저장상태 확인용 
		public int saveCount = 0; // 저장된 횟수를 히든 카운트로 올림 json이 바뀌어 있어야 정상

		// 1일 1리뷰 관련
		public int everydayEventIndex = 0;
		public int rewardScore = 0;
		public int reviewCount = 0;
		public long lastAccessTimeReward = 0;

		// 유저정보
		public int gold = 100;
		public int carIndex = 0;	//자동차 인덱스
		public List<int> itemList = new List<int> { 3 };
		/// <summary>
		/// Sixteen slots, and only the first car is owned on a fresh save.
		/// </summary>
		public List<bool> carList = new List<bool> { true, false, false, false, false, false, false, false, false, false, false, false, false, false, false, false };
		public List<int> stageGoldList = new List<int>();
		public List<int> starList = new List<int>();
		public List<int> score = new List<int> { 0, 0 };
	}
}
