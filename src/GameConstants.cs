using UnityEngine;
using UnityEngine.Video;
using UnityEngine.Events;

/// <summary>
/// 成就完成状态 成就根据状态显示不同按钮
/// </summary>
public enum AchieveStatus
{
	///<summary>未完成状态</summary>
	notComplete = 1,
	///<summary>已完成状态</summary>
	completed = 2,
	///<summary>已领取状态</summary>
	received = 3,
}
/// <summary>
/// 成就类型
/// </summary>
public enum AchievementType
{
	/// <summary>
	/// Values are explicit, from 1 to 10, so members can be reordered without changing their
	/// numbers.
	/// </summary>
	winTotalGold = 1,//累计赢得金币
	passTrainCount=2,//完成训练次数
	rushPlayCount = 3,//狂欢挑战次数
	classicPlayCount=4,//经典赛挑战次数
	playerLev=5,//玩家等级
	passChallengeCount=6,//计时赛挑战次数
	bestScoreInRush = 7,//狂欢积分赛得分
	winGameCount=8,//赢得比赛次数
	steakWinCount=9,//连赢次数
	hitEyeCount=10,//射中靶心次数
}


/// <summary>
/// 奖励的类型
/// </summary>
public enum AwardType
{
	/// <summary>
	/// Only gold, diamond and strength are credited by ViewAdvForDouble.ShowAward; equip is not.
	/// </summary>
	gold = 1,
	diamond = 2,
	strength = 3,
	equip = 4,
}

/// <summary>
/// 奖励来源
/// </summary>
public enum BonusType
{
	system = 1,
	video = 2,
	single = 3,
	task = 4,
	classic = 5,
	timemode = 6,
}

/// <summary>
/// 边框type
/// </summary>
public enum BorderShowMode
{
	flyFromTop = 1,
	scaleUp = 2,
}

/// <summary>
/// 课程方式
/// </summary>
public enum CourseIndex
{
	shooting=1,
	wind=2,
	/// <summary>
	/// move has no initializer, so it is 3.
	/// </summary>
	move
}

/// <summary>
/// 课程中的每一步
/// </summary>
public enum CourseSteps
{
	touchToDraw=1,
	/// <summary>
	/// Members without an initializer count up from touchToDraw=1, so moveToAim is 2 and over is
	/// 13. Inserting a member in the middle shifts every later value.
	/// </summary>
	moveToAim,
	releaseToShoot,
	windShoot,
	targetStep,//不是指教练课程的复位力道条，而是射击玩法 的，如果更改无用

    //curStepEvent
    waitForAimStep,
	waitForReleaseShoot,
	waitForReleaseProm,
	waitForWindPrompt,
	waitForTargetStep,
	waitForFinish,
	finish,
	over

}

/// <summary>
/// 货币类型
/// </summary>
public enum CurrencyType
{
	/// <summary>
	/// This enum starts at 0, while AwardType.gold is 1, so the two cannot be cast into each other
	/// by value.
	/// </summary>
	gold,
	diamond
}


/// <summary>
/// 装备推荐状态
/// </summary>
public enum EquipRecomStatus
{
	///<summary>未使用状态，代金券使用</summary>
	noUse = 1,
	///<summary>使用状态,代金券未使用</summary>
	inUse = 2,
	///<summary>过期状态</summary>
	expired = 3,
	///<summary>已经被使用装备替代，则失效</summary>
	invalid=4,
}

/// <summary>
/// 道具类型
/// </summary>
public enum EquipType
{
	bow=1,
	arrow=2,
	gear=3
}

/// <summary>
/// 游戏事件 主城中不同按钮颜色转换
/// </summary>
public enum GameEventType
{
	/// <summary>
	/// Values count up from 0, so ShopGuid is 1 and levup is 3.
	/// </summary>
	firstLevup=0,
	ShopGuid,
	ThresholdGuid,
	levup,
}

/// <summary>
/// 游戏模式
/// </summary>
public enum GameMode
{
	///<summary>训练模式</summary>
	train=0,
	///<summary>同步模式</summary>
	mission,
	///<summary>经典赛同步模式</summary>
	classicsolo,
	///<summary>积分模式</summary>
	rush,
	///<summary>计时比赛模式</summary>
	challenge,
	///<summary>教学模式</summary>
	course,
}

/// <summary>
/// 游戏结果
/// </summary>
public enum GameResult
{
	///<summary>赢</summary>
	win=0,
	///<summary>平</summary>
	draw=1,
	///<summary>失败</summary>
	fail=2,

}

/// <summary>
/// 游戏统计中只有numberStastics的类型
/// </summary>
public enum GameStasticsType
{
	///<summary>累计赢得多少金币</summary>
	winTotalGold=1,
	///<summary>总共赢得多少场比赛</summary>
	gamesWin=2,
	///<summary>赢得多少场经典赛</summary>
	classicWin=3,
	///<summary>赢得多少场狂欢之夜</summary>
	rushsWin=4,

	///<summary>最大的一个连胜纪录</summary>
	winSteak=5,
	///<summary>胜率</summary>
	winPercent=6,

	///<summary>当前经典赛最好的排名</summary>
	classicRecord=7,
	///<summary>狂欢之夜最高排名</summary>
	rushRecord=8,
	///<summary>狂欢之夜最高分数</summary>
	rushBestScore=9,
	///<summary>训练赛最高排名</summary>
	trainRecord=10,
	///<summary>同步赛最高排名</summary>
	missionRecord=11,
	///<summary>射中靶心的次数</summary>
	hitEyeCounts=12,
	///<summary>赢得的经典赛金币数量</summary>
	classicWinGold=13,
	///<summary>赢得的计时赛的金币数量</summary>
	timeWinGold=14,

}

/// <summary>
///  目标类型
/// </summary>
public enum GameTargetType
{
	///<summary>RequireSocre</summary>
	RequireSocre=0,
	///<summary>MissArrowLessThan</summary>
	MissArrowLessThan=1,
	///<summary>MoreTanRings</summary>
	MoreTanRings=2,
	///<summary>HitBullEye</summary>
	HitBullEye=3,
	///<summary>JustSocre</summary>
	JustSocre=4,
	///<summary>AtRing</summary>
	AtRing=5,
	///<summary>RushShoot</summary>
	RushShoot=6,
	///<summary>无目标/自由得分</summary>
	None=7,
}

/// <summary>
/// 礼包类型
/// </summary>
public enum GiftType
{
	///<summary>冠军礼包/等级礼包</summary>
	gradeLev=0,
	///<summary>新手礼包</summary>
	starterRecharge=1,
	///<summary>超级新手礼包</summary>
	superStarterrRecharge=2,
	///<summary>赢取比赛次数礼包</summary>
	winGame=3,
}
public enum LayerIndex
{
	mainMenu=1,
	/// <summary>
	/// equipShop has no initializer, so it is 2.
	/// </summary>
	equipShop
}


/// <summary>
/// 商店以及Sdk加载产品的状态
/// </summary>
public enum LoadProductsStatus
{
	///<summary>未开始</summary>
	notStart=0,
	///<summary>加载中</summary>
	loading=1,
	///<summary>加载成功</summary>
	loadSuccess,
	///<summary>加载失败</summary>
	loadFailed,
}

/// <summary>
/// 目标的移动方式
/// </summary>
public enum MoveType
{
	/// <summary>静止</summary>
	stationary=0,
	/// <summary>直线</summary>
	line,
	/// <summary>奥运</summary>
	olympics,
	/// <summary>圆周</summary>
	circular,
	/// <summary>菱形</summary>
	diamond,
	/// <summary>垂线</summary>
	VerticalLine,
	/// <summary>S路线</summary>
    SArc,
	/// <summary>心形</summary>
	Heart,
	/// <summary>桃心</summary>
	Peach
}


/// <summary>
/// 增加道具的类型的物品，紫色的那一列道具
/// </summary>
public enum PropType
{
	///<summary>体力</summary>
	strength=1,
	///<summary>稳定性</summary>
	stability=2,
	///<summary>抗风性</summary>
	windResistance=3,
	///<summary>拉弓范围</summary>
	bounds=4,
	///<summary>拉弓熟练度</summary>
	drawProficiency=5,
	///<summary>技巧</summary>
	skill,

}

/// <summary>
/// 此枚举合法，不可添加自定义枚举，SDk内部事件
/// </summary> 
public enum SDKEventType
{
	///<summary>充值</summary>
	Recharge,
	///<summary>观看广告获得金币</summary>
	viewAdvForGold,
	///<summary>观看广告获得箭</summary>
	viewAdvForMoreArrow,
	///<summary>重置任务池</summary>
	viewAdvForReflushMissionPool,
	///<summary>观看积分赛广告双倍奖励</summary>
	viewAdvForDouble,
	///<summary>观看宝箱奖励双倍奖励</summary>
	viewAdvForDoubleChest,
	///<summary>观看成就双倍奖励双倍奖励</summary>
	viewAdvForDoubleArchieve,
	///<summary>观看每日双倍奖励和签到的奖励</summary>
	viewAdvForDoubleDaily,
	///<summary>观看每日登陆的双倍奖励</summary>
	viewAdvForDoubleSign,
	///<summary>观看广告解锁弓装备</summary>
	viewAdvForTryEquip,
	///<summary>广告解锁训练的一个环节</summary>
	viewAdvForTrain,
	///<summary>广告跳过任务的一局</summary>
	viewAdvForSkipMission,
	///<summary>预览task的靶环</summary>
	viewRing,
	///<summary>比赛结束，失败后看广告复活</summary>
	viewAdvWhenGameOver,
	///<summary>试用装备</summary>
	viewAdvForTryUnlockEquip,
	///<summary>获得挑战排名</summary>
	loadChallengeScoreRank,
	///<summary>好友，获得全局排名</summary>
	googleplusLogin,
	///<summary>获得自己在googleplus上的排名</summary>
	loadGGPSelfLB,
	///<summary>加载googleplus上的自己的排名及信息</summary>
	updateGGPSelfLB,
	///<summary>加载中心Googleplus排行榜</summary>
	loadGGPCenterLB,
	///<summary>提交Googleplus排行榜</summary>
	sumbitScoreToGGP,
	///<summary>显示Googleplus好友排行榜</summary>
	showGGPLB,
	///<summary>匹配是否成功</summary>
	matchOneOppent,
	///<summary>登出Googleplus</summary>
	googleplusLogOut,

	///<summary>登录Facebook</summary>
	faceBookLogin,
	///<summary>刷新我的Facebook信息</summary>
	refreshMyFBInfo,
	///<summary>刷新我的score</summary>
	refreshMyScore,
	///<summary>计时赛Facebook排行</summary>
	achieveRankScore,
	///<summary>订阅Facebook好友计时赛Facebook排行</summary>
	achieveFriendRankScore,
	///<summary>获取玩家信息</summary>
	achieveRankUsrInfo,
	///<summary>提交计时赛成绩到Facebook</summary>
	sumbitScoreToFB,

	/// <summary>
	/// Every member of this enum is numbered by position from Recharge=0; viewAdvForDouble, for
	/// example, is 4. Adding or reordering members above changes the values of these callbacks and
	/// of endSdkProc.
	/// </summary>
	callbackLogin,
	callbackFBRankSuc,
	callbackFBRankFail,
	callbackGGPLBSuc,
	callbackGGPLBFail,
	callBackMatchOppentSuc,
	///<summary>充值/观看广告 处理结束</summary>
	endSdkProc,
}

public enum SDKStatus
{
	///<summary>等待</summary>
	idle=0,
	/// <summary>
	/// waiting and compelete are explicit, so their values stay fixed even if members are
	/// reordered.
	/// </summary>
	waiting=1,
	compelete=2,
}

/// <summary>
/// 射箭情况
/// </summary>
public enum ShootResult
{
	///<summary>完美瞄准</summary>
	perfecet=0,
	///<summary>瞄到靶心</summary>
	hitBridle,
	///<summary>脱靶</summary>
	outBridle
}

/// <summary>
/// 游戏射箭状态
/// </summary>
public enum ShootStatus
{
	///<summary>展示场景</summary>
	showSence=0,
	///<summary>可以开始游戏</summary>
	readyForGame,
	//进入转换场景
	idle,
	//显示目标
	showTarget,
	//教学模式暂停
	coursePause,

	//下一支箭准备
	nextDrawPrepare,
	//拉弓状态
	drawArrow,
	//瞄准状态
	aiming,
	/// <summary>
	/// This state has no comment. Its value is set only by its position after aiming, counting from
	/// showSence=0.
	/// </summary>
	shootForecast,
	//投射中状态
	shooting,
	//结果动作展示状态
	showResult,

	//箭落下后还有移动到目标位置中央状态
	moveToBridleCenter,
	//下一支箭状态
	nextArrow,
	/// <summary>
	/// The states from here to the end are numbered by position, so inserting one anywhere above
	/// shifts all of them.
	/// </summary>
	nextRound,
	waitContinue,
	finish,



	// 这个是暂不要的
	pause,

	Fail,
	Sucess,
	waitAiGame,
	waitForOver,
	gameOver,

	judgeWhoWin,
	otherTurn,
	otherIdle,
	otherDrawArrow,
	otherAim,
	otherShooting,
	otherShowResult,
	otherMoveToBridleCenter,

	selfTurn,

    aimTimeOut,

	/// <summary>
	/// As the last member, this state takes the highest value; a member added after it would not
	/// move existing values.
	/// </summary>
	overTimePrepaer,//超时真正结束游戏之前的准备，此时不能拉弓了
}

/// <summary>
/// 游戏事件触发播放不同的音效
/// </summary>
public enum SoundEvent
{
	///<summary>切换界面back</summary>
	back=1,

	///<summary>普通点击按钮</summary>
	clickBtn,
	///<summary>经典赛匹配成功</summary>
	classicMatchFinish,
	///<summary>经典赛匹配中</summary>
	classicMatching,
	///<summary>经典赛匹配开始...播放通用匹配对手动画音效</summary>
	classicMatchBegin,

	///<summary>FLySwap从上边飞入视图</summary>
	borderFlyIn,
	///<summary>FLySwap从上边飞出视图</summary>
	borderFlyOut,
	///<summary>领取单个奖励</summary>
	reward,
	///<summary>结果比赛的一些报表</summary>
	finishAndWin,
	///<summary>结果停顿非胜利失败，比如训练</summary>
	finish,
	///<summary>结果比较遗憾的失败</summary>
	finishAndLose,
	
	///<summary>完成同步赛勋章</summary>
	compeleteOnmeMission,
	///<summary>完成全部同步赛</summary>
	compeleteAllMissions,
	///<summary>完成全部训练</summary>
	winTrainCup,

	///<summary>经典赛奖杯场景</summary>
	classicCupAppear,
	///<summary>经典赛奖杯场景</summary>
	classicCupCollect,

	///<summary>获得积分</summary>
	getArrowPoints,
	///<summary>经典赛赢</summary>
	classicWin,
	///<summary>经典赛失败</summary>
	classicLose,

	///<summary>奖励金币飞进视图</summary>
	collectACoin,

	///<summary>比赛界面向右滑动界面跳转前的声音</summary>
	goNextSence,
	///<summary>比赛界面向左滑动界面跳转</summary>
	backNextSence,

	///<summary>对左右切换中间话题时候发生的音效</summary>
	sliderItem,

	///<summary>比赛开始提示音ready</summary>
	ready,
	///<summary>比赛go</summary>
	go,
	///<summary>射箭</summary>
	arrowShot,
	///<summary>射中</summary>
	arrowShotPerf,

	///<summary>点击ui界面蒙版</summary>
	clickPanel,
	///<summary>翻弓</summary>
	clickItem,
	///<summary>老板大声喊</summary>
	sale,

	///<summary>战斗加速</summary>
	speedUp,
	
	

	

}

/// <summary>
/// 战斗结束判定目标射箭的速度
/// </summary>
public enum SpeedUpType
{
	///<summary>正常直线运动</summary>
	normal=1,
	///<summary>限定速度</summary>
	slowly
}


/// <summary>
/// 任务状态
/// </summary>
public enum TaskStatus
{
	///<summary>任务未完成</summary>
	notComplete=1,
	///<summary>任务完成</summary>
	completed,
	///<summary>任务已领取</summary>
	received,
}

/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
	///<summary>完成训练 = 通关总次数</summary>
	completeTraining=1,
	///<summary>完成经典赛 = 通关总次数</summary>
	completeClassic,
	///<summary>完成狂欢之夜 = 通关总次数</summary>
	completeRush,
	///<summary>射中靶心 = 通电所有模式总次数</summary>
	shootAtRing,
	///<summary>赢取 X 场比赛 = 累计次数</summary>
	winGameTimes,
	///<summary>射中靶心 特定次数</summary>
	hitEye,
	///<summary>完成每日挑战</summary>
	completeDaily,
}

/// <summary>
/// 头像纹理的索引, 通过Resource.load得到头像
/// </summary>
public enum TextrueIndex
{
	///<summary>自己的头像索引，固定死的是1</summary>
	selfHead=1,
	///<summary>对手的头像索引</summary>
	oppentHead,
}

/// <summary>
/// 风向
/// </summary>
public enum WindDirection
{
	/// <summary>
	/// left has no initializer, so it is 1.
	/// </summary>
	right=0,
	left
}
