namespace Consts
{
	/// <summary>
	/// Callback that takes no arguments and returns nothing; any method of that shape can be
	/// passed.
	/// </summary>
	public delegate void LambdaFunc(); // 내부에서 사용하는 콜백함수형

	/// <summary> (DEPRECATION) 언어 종류 </summary>
	public enum LANGUAGE
	{
		/// <summary>
		/// Values follow declaration order from 0. Inserting or reordering members changes the
		/// number for every later language.
		/// </summary>
		KO=0, // 한국어
		EN, // 영어
		JA, // 일자
		ZH_CH, // 중국어(중국)
		ZH_TW, // 중국어(대만)
		DE,	// 독어
		IT,	// 이탈리아
		ES,	// 스페인어
		FR,	// 프랑스
		IN,	// 인도네시아어
		PT,	// 포르투칼어
		VI,	// 베트남어
		TR,	// 터키어
		TH,	// 태국어
		RU,	// 러시아
		HI,	// 힌디
	}

	/// <summary> 리더보드 종류 </summary>
	public enum LEADERBOARD
	{
		/// <summary>
		/// Numbered by position from 0. Adding a member anywhere but the end renumbers the ones
		/// after it.
		/// </summary>
		STAR=0,
		MULTI,
		CHALLENGE,
	}

	/// <summary> 업적 종류 </summary>
	public enum ACHIEVEMENT
	{
		/// <summary>
		/// The stage, multi and challenge groups share one positional sequence, so MULTI1 is 9 and
		/// CHAL1 is 14. A new stage achievement shifts both later groups.
		/// </summary>
		STAGE1=0,
		STAGE10,
		STAGE50,
		STAGE100,
		STAGE200,
		STAGE300,
		STAGE400,
		STAGE500,
		STAGE600,
		
		MULTI1,
		MULTI5,
		MULTI10,
		MULTI50,
		MULTI100,
		
		CHAL1,
		CHAL25,
		CHAL50,
		CHAL500,
		CHAL1000,
		CHAL5000,
	}

	/// <summary> 모바일 전송 type </summary>
	public enum SENDTYPE
	{
		/// <summary>
		/// Both sides of the native bridge have to agree on these positions. New request types go
		/// at the end so existing numbers stay put.
		/// </summary>
		UUID=0, // 최초 저장된 UUID 전송 (FAIL 없음)
		APPNAME, // 앱 네임 요청
		APPVERSION, // 앱 버전 요청
		LOGIN, // 로그인
		LOGOUT, // 로그아웃
		INAPP_PURCHASE, // 인앱구매 요청
		REWARD, // 리워드 요청
		LEADERBOARD_VIEW, // 리더보드 결과보기
		ACHIEVEMENTS_VIEW, // 업적 결과보기
		LEADERBOARD_RECODE, // 리더보드 기록
		ACHIEVEMENTS_RECODE, // 업적 기록
		SAVEDGAME_SAVE, // 세이브 요청
		SHOWMIDAD, // 미들바너 보이기
		HIDEMIDAD, // 미들바너 숨기기
		SHOWAD, // 배너 광고 보기
		HIDEAD,	// 배너 광고 숨기기
		FULLAD,	// 전면 광고 보기
		REWARDAD, // 리워드 비디오 광고 보기
		FACEBOOK_LINK, // 페이스북 URL 열기
		YOUTUBE_LINK, // 유튜브 URL 열기
		SHARE_LINK, // 공유 URL 열기
		TOAST, // 토스트 2.2초
		TOAST_QUICK, // 토스트 1.2초
		REVIEW,	// REVIEW 리뷰 페이지 열기
		MOREGAMES, // 기기 게임목록 받기
		HELP, // Help URL 열기
		GAME_MULTIGAME, // 멀티게임
		GAME_MAPINDEX, // 맵인덱스 전송
		GAME_CROSSDATA, // 크로스 방 옮겨주기
		GAME_REMATCH, // 다시하기 결과받기
		GAME_EXIT, // 게임페이지서 나감을 마켓에 알림
		GAME_START_REMATCH, // 다시하기 알림
	}

	/// <summary> 모바일에서 ios 리시브된 message </summary>
	public enum RECVTYPE
	{
		/// <summary>
		/// The received number selects the member, so this order must match the native sender, just
		/// as for SENDTYPE.
		/// </summary>
		APPNAME = 0,// 앱 네임 얻기
		APPVERSION, // 앱 버전 얻기
		LANGUAGE, // 언어
		NATION, // 국가
		INAPPLIST, // 인앱구매 list얻기
		LOGIN, // 로그인 명령
		LOGOUT, // 로그아웃 명령
		ADS_READY, // 광고 준비됨
		ADS_REWARD, // 보상형 영상 광고
		INAPP_PURCHASE, // 인앱 구매
		SAVEDGAME_LOAD,
		REWARD, // 리워드 받기
		GAME_MATCHROOMCREATE, // 매치룸 생성됨
		GAME_MATCHREADY, // 게스트의 인원 충만, 재매치 성공
		GAME_MAPINDEX, // 맵인덱스 강제이동 또는 결과전달 (방장에 알림)
		GAME_MATCHSTART, // 매치가 시작됨(다음 스테이지로 이동))
		GAME_CROSSDATA, // 크로스 방이동 이전 정보 돌려주기
		GAME_REMATCH, // 다시하기 요청
		GAME_SELFDISCONNECT, // 내 접속 끊김
		GAME_ENEMYDISCONNECT, // 상대 접속 끊김
		IOS_SOUND, // rewardAD closed에서 호출한 사운드 재생 (ios같이 성능 낮은 곳에서 광고중 오디오는 끌어준다.)
	}

}

// MESSAGEBOX POPUP TYPE
public enum MessagePopupType
{
	MP_TYPE_OK = 0,
	MP_TYPE_YESNO,
}

public enum TextList
{
	ITEM_INFO = 0,
	ITEM_INFO2,
	ITEM_COUNT,
	APP_EXIT,
	GAME_RESTART,
	GAME_END,
	REVIEW,

	REWARD_SUCCESS,
	REWARD_FAIL,
	REWARD_FAIL2,

	SOUND_LIC,

	MULTI_REMATCH,
	MULTI_LEFTROOM,
	MULTI_WAITINGOPP,
	MULTI_CONNECTLOST,

	NEEDLOGIN,
}

// GAME MODE
public enum GameMode
{
	GM_STAGE = 0,
	GM_CHALLENGE,
	GM_MULTI
}

// GAME ACTION
public enum GameAction
{
	GA_PAUSE,
	GA_ITEMUSE,
	GA_GAMECLEAR,
	GA_RETRY,
	GA_NEXT,
	GA_CONTINUE,
	GA_EXIT,
	GA_SCENECHANGE,

	// 멀티관련
	GA_SELFDISCONNECT,	// 접속끈김 (애드몹에 연결끊김)
	GA_ENEMYDISCONNECT,	// 접속끈김 (애드몹에 연결끊김)
}

public enum GamePhase
{
	GP_INIT = 0,
	GP_START,
	GP_PLAYING,
	GP_GAMEEND
}
