/*
 * Holds the board state and tuning values of a Unity tile-matching game: grids of cube types,
 * objects and scripts, game-state and direction constants, frame counters, and prefab and UI
 * references set in the inspector. Start must run before other members are relied on, because it
 * registers the static instance, finds the game and background panels under an "Anchor" child,
 * clamps the cube type count and creates the line stack. The query members answer whether cubes
 * are still being destroyed, either by scanning the grid or by reading flags. The rest counts
 * frames for interstitial display, decides whether backgrounding the app should open the pause
 * window, and starts the game-clear countdown.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 游戏核心引擎
/// </summary>
public partial class GameEngine : MonoBehaviour 
{
	public int timeLimit = 100;
	public int scoreFactorMagic = 40;
	public bool SJQMode = true;
    private bool _newGameFlag = true;
    private bool gameInitFinished;
    private int magicFactor = 1;
    private int scoreFactor = 1;

    // 用户状态
    public int colum;                   // 列数
	public int row;						// 行数
	public float tileWidth;				// 背景图片宽
	public float tileHeight;			// 背景图片高
	public int _cubeTypeCount;
	public float _cubeMoveSpeed;
    public GameObject cubePrefab;                   // 棋子预设
    public GameObject cubeFocusPrefab;              // 焦点预设
    public GameObject cubePowerPrefab;              // 捣蛋猪预设
    public GameObject cubePowerPiecePrefab;         // 捣蛋猪爆炸效果
    public GameObject splashTimeBulletPrefab;       // 时间子弹
    public UILabel debugMessageLabel;
    private bool _userCubesReflection = true;
    public GameObject whiteJewelsFlyPrefab;
    /// <summary>
    /// The setter stores any value as given; it is not checked against MAX_STAR_NUMBERS.
    /// </summary>
    public int StarNum {
        get {
            return starNum;
        }
        set {
            starNum = value;
        }
    }

    public const int MAX_STAR_NUMBERS = 5;
    /// <summary>
    /// 用户当前上面星的数量
    /// </summary>
    private int starNum = 0;

    public GameObject mushroomDowngradePrefab;
    public GameObject superPowerPiecePrefab;        // 超级炸弹

    public GameObject _powerPanel;

    public UIImageButton bombButton;
    public UIImageButton brushButton;
  
    /// <summary>
    /// Returns null until Start has found "GamePanel" under the Anchor child.
    /// </summary>
    public UIPanel GamePanel
    {
        get
        {
            return _gamePanel;
        }
    }

    /// <summary>
    /// 用于无棋子底板
    /// </summary>
    public UIPanel _backgroundPanel1;
    public GameObject cubeBackgroundPrefab;    
	
	private bool testCube;
    public GameObject cubeTestPrefab;

    /// <summary>
    /// 近距离相机
    /// </summary>
    public Camera _camera;

    public GameObject cubeBuletFire;
    public GameObject cubeBuletWater;
    public GameObject cubeBuletStone;
    public GameObject cubeBuletMetal;
    public GameObject cubeBuletWood;
    public GameObject cubeBuletBlack;
    public GameObject cubeBuletLight;

    public GameObject fireAttackEffectPrefab;
    public GameObject waterAttackEffectPrefab;
    public GameObject woodHealEffectPrefab;
    public GameObject metalAttackEffectPrefab;
    public GameObject stoneAttackEffectPrefab;
    public GameObject blackAttackEffectPrefab;
    public GameObject lightAttackEffectPrefab;

    public GameObject magicColumPrefab;
    public GameObject magicRowPrefab;
    public GameObject magicSquarePrefab;
    public GameObject magicAllPrefab;

    public GameObject magicTimePrefab;
    public GameObject magicScoreFactorPrefab;

    public GameObject starScaleInPrefab;
    public GameObject starScaleOutPrefab;
    public GameObject whiteSquareScaleOutPrefab;

    public bool timeMode;

    public GameObject DestroyWallEffectPrefab;

    /// <summary>
    /// Integer division by GAME_BACKGROUND_SPLASH_GAP (10), so the value steps once per ten counts:
    /// a frameIndex of 0 to 9 gives 0, and 25 gives 2.
    /// </summary>
    public int FrameIndex
    {
        get
        {
            return frameIndex / GAME_BACKGROUND_SPLASH_GAP;
        }
    }
  
    // 游戏
    private UIPanel _gamePanel;                  // 游戏
    private UIPanel _backgroundPanel;            // 底板

    public UIPanel _background1Panel;
    public UIPanel _backgroundTilePanel;
    public UISprite _backgroundSprite;
    public UISprite _activeLine;

    private System.DateTime backupPauseTime;

    private GameObject _trappedFruit1;
    private GameObject _trappedFruit2;
    private int _trappedFruit1Type;
    private int _trappedFruit2Type;

    // 游戏状态值
    /// <summary>
    /// 正在交换的棋子
    /// </summary>
    private const int GAME_CUBE_SWITCHING = -2;
    /// <summary>
    /// 正在消失
    /// </summary>
    private const int GAME_CUBE_DESTROYING = -1;

    /// <summary>
    /// 什么都没有
    /// </summary>
    public const int GAME_CUBE_NONE = 0;       		// 空
	/// <summary>
	/// 木棋
	/// </summary>
	public const int GAME_CUBE_TYPE1 = 1;       		// 木
	/// <summary>
	/// 火棋
	/// </summary>
	public const int GAME_CUBE_TYPE2 = 2;            	// 火
	/// <summary>
	/// 土棋
	/// </summary>
	public const int GAME_CUBE_TYPE3 = 3;            	// 土
	/// <summary>
	/// 金棋
	/// </summary>
	public const int GAME_CUBE_TYPE4 = 4;            	// 金
	/// <summary>
	/// 水棋
	/// </summary>
	public const int GAME_CUBE_TYPE5 = 5;             	// 水
	/// <summary>
	/// 暗棋
	/// </summary>
	public const int GAME_CUBE_TYPE6 = 6;              	// 暗
	/// <summary>
	/// 光明棋
	/// </summary>
	public const int GAME_CUBE_TYPE7 = 7;             	// 光

    /// <summary>
    /// 火
    /// </summary>
    public const int GAME_CUBE_FIRE = 1;                // 火
    /// <summary>
    /// 水
    /// </summary>
    public const int GAME_CUBE_WATER = 2;               // 水
    /// <summary>
    /// 金
    /// </summary>
    public const int GAME_CUBE_METAL = 3;               // 金
    /// <summary>
    /// 木
    /// </summary>
    public const int GAME_CUBE_WOOD = 4;                // 木
    /// <summary>
    /// 土
    /// </summary>
    public const int GAME_CUBE_STONE = 5;               // 土
    /// <summary>
    /// 暗
    /// </summary>
    public const int GAME_CUBE_BLACK = 6;               // 暗
    /// <summary>
    /// 亮
    /// </summary>
    public const int GAME_CUBE_LIGHT = 7;               // 亮

	// 游戏数据
	private const int BIRTH_PLACE_OFFSET = 1200;		// 棋子创建的Y位置
	/// <summary>
	/// Cube values below GAME_CUBE_NONE (switching -2, destroying -1) mark transient cell states,
	/// so a test of "type &gt; 0" skips empty, switching and destroying cells alike.
	/// </summary>
	private const int CUBE_DAMAGE = 15;					// 棋子消失损坏的墙体度    
	
	/// <summary>
	/// Board grids. HaveDestroyingCubes indexes the reflection grids as [row, column], with row
	/// bounded by row and column by colum.
	/// </summary>
	private int[,] _data;                               // 创建的数据
	private GameObject[,] _cubeData;              // 棋子数据    
	
	private bool[,] backgroundBlockDestroyFlag;
	private GameObject[,] _backgroundBlock;			// 背景对象	;
	private UISprite[,] _backgroundTileBlockSprite;

	private int _moveCubeX = 0;                 // 移动的棋子坐标X
	private int _moveCubeY = 0;                 // 移动的棋子坐标Y
	private bool _moveCubeFlag = false;            // 是否可以移动棋子

	// 游戏状态值
	private int _gameState = 0;                    // 游戏状态
    /// <summary>
    /// _gameState starts at 0, which equals GAME_STATE_NONE, and Start sets the same state again
    /// through ToState.
    /// </summary>
    private const int GAME_STATE_NONE = 0;          // 游戏状态： 空
    private const int GAME_STATE_INIT = 1;          // 游戏状态： 创建状态
    private const int GAME_STATE_READY = 2;         // 游戏状态： 状态OK
    private const int GAME_STATE_DISTROYING = 3;    // 游戏状态： 正在消失棋子
    private const int GAME_STATE_OVER = 4;          // 游戏状态： GAME OVER

    private int _gameInitIndexX;                   // 棋子创建时X坐标
    private int _gameInitIndexY;                   // 棋子创建时Y坐标
    private int _gameInitFrameIndex;               // 创建棋子帧数
    /// <summary>
    /// With a gap of 1, a new cube can be placed on every counted frame while the board is being
    /// built.
    /// </summary>
    private const int GAME_INIT_FRMAE_GAP = 1;      // 创建棋子间隔帧
	
	/// <summary>
	/// birthQueueIndex starts at 0 alongside the queue, and fallingCubes and allCubes hold cube
	/// GameObjects; HaveDestroyingCube reads a GameCube component from each entry of allCubes.
	/// </summary>
	private Queue birthQueue;
	private int birthQueueIndex = 0;
	private ArrayList fallingCubes;
	private ArrayList allCubes;
	/// <summary>
	/// cubesTypeReflection, cubesReflection and cubesScriptReflection share the same [row, column]
	/// layout, so one index pair reaches the type, object and script of a single cell.
	/// </summary>
	private GameObject[,] cubesReflection;
	private int[,] cubesTypeReflection;
	private GameCube[,] cubesScriptReflection;
	
	private int _pressedCubeX;                     // 按下X位置
	private int _pressedCubeY;                     // 按下Y位置
	private int _draggedCubeX;                     // 拖动X位置
	private int _draggedCubeY;                     // 拖动Y位置
	private bool _switching = false;                   // 是否在交换棋子
	private int _switchingCube1X;
	private int _switchingCube1Y;
	private int _switchingCube2X;
	private int _switchingCube2Y;
	private int _switchingCount;
	private bool _switchingPass;
	
    private bool _gamePause;            // 游戏暂停
    private bool _gamePlaying;          // 游戏状态
    private bool _gameClear;
    private bool _timeBonus;            // 时间奖励
    private int _timeBonusValue;        // 时间奖励分数
    private int _timeFrameIndex;        // 时间奖励帧数
    private bool _gamePendingV;         // 游戏挂起
    private int _gameClearIndex;        // GameClear倒数
    /// <summary>
    /// GameClear resets _gameClearIndex to 0, so this gap and the 200-frame maximum count from the
    /// moment GameClear is called.
    /// </summary>
    private const int GAME_CLEAR_GAP = 2;               // GameClear倒数间隔符
    private const int GAME_CLEAR_FRAME_COUNTS = 200;    // GameClear最大倒计时
	private GameObject _cubeBackground;            // 底板
    /// <summary>
    /// Start resets both pending outcome flags and _pendingFrameCount to zero. OnApplicationPause
    /// does not open the pause window while either flag, or _gamePendingV, is set.
    /// </summary>
    private bool _pendingGameLose;
    private bool _pendingGameVictory;
    private int _pendingFrameCount;
    private const int GAME_OVER_PENDING_FRAMES = 12;
    private System.DateTime lastUpdateTime;
    private System.DateTime _gameStartTime;
    private int totalJewels;
    private int hintX;
    private int hintY;
    private int hintDirection;
    public const int HINT_DRECTION_LEFT = 1;
    public const int HINT_DRECTION_RIGHT = 2;
    public const int HINT_DRECTION_UP = 3;
    public const int HINT_DRECTION_DOWN = 4;
    private bool _holeAutoFill;
    private int _timeBonusStep = 1;
    private int _timeBonusFrameGap = 2;
    private int gatherType1;
    private int gatherType2;
    private int gatherType3;
    /// <summary>
    /// The hint delay is measured in seconds, unlike most other gaps in this class, which count
    /// frames.
    /// </summary>
    public const int HINT_GAP_SEC = 4;
    private System.DateTime lastMatchTime;
    private int frameIndex = 0;
    public const int GAME_BACKGROUND_SPLASH_GAP = 10;
    private const int DESTROYING_CUBES_FRAME_GAP = 2;
    private const int DESTROYING_CUBES_AFTER_LAST_FRAME = 2;
    private int destroyingCubesFrameIndex;
    private int destroyingCubesLastIndex;
    private int destroyingCubeNum;
    private bool destroyingCubesFlag;
    private System.DateTime destroyingTime;
    /// <summary>
    /// The destroy delay is in milliseconds against destroyingTime, while
    /// DESTROYING_CUBES_FRAME_GAP and DESTROYING_CUBES_AFTER_LAST_FRAME count frames.
    /// </summary>
    private const int DESTORYING_CUBES_TIME_MS = 400;
    private bool bombPressed;
    private bool _pausedByInterstitial;
    private bool _pendingDisplayInterstitial;
    private int _pendingDisplayInterstitialIndex;
    /// <summary>
    /// CheckInterstitial keeps _pendingDisplayInterstitial set until its index exceeds this value:
    /// starting from 0, the flag clears on the 21st call.
    /// </summary>
    private const int INTERSTITIAL_GAP_FRAMES = 20;
    private bool destroyCubeCurrentFrameFlag;
    private bool _splashTime;
    private int _splashTimeIndex;
    private const int SPLASH_TIME_GAP = 100;
    private int _splashMaxStep;

    ////////////////////////////////////////////
    /// 捣蛋猪效果
    ////////
    private GameObject cubePowerObj;
    /// <summary>
    /// _cubePower takes the CUBE_POWER_0 to CUBE_POWER_4 values below, where 0 means none.
    /// </summary>
    private int _cubePower;             // 当前产生的捣蛋猪类型
    private int _cubePowerX;            // 当前产生捣蛋时的X
    private int _cubePowerY;            // 当前产生捣蛋时的Y
    /// <summary>
    /// Start sets this with Random.Range(0, 2), whose integer upper bound is exclusive, so it is
    /// either 0 or 1.
    /// </summary>
    private int _cubePower1Direction;   // 产生横方向的随机
    private const int CUBE_POWER_0 = 0; // 捣蛋鬼为空
    private const int CUBE_POWER_1 = 1; // 捣蛋鬼为横
    private const int CUBE_POWER_2 = 2; // 捣蛋鬼为竖
    private const int CUBE_POWER_3 = 3; // 捣蛋鬼为田
    private const int CUBE_POWER_4 = 4; // 捣蛋鬼为炸弹
    ////////////////////////////////////////////

    int _flyEggNumber = 0;
    int _whiteJewelsFlying;

    private bool _checkTraningPending;
    private int _checkTraningPendingFrameIndex;

    /// <summary>
    /// 游戏是否在重新生棋子（基本上是需要重新生圆球，均调用这个）
    /// </summary>
    private bool _gameReinitFlaging;

    /// <summary>
    /// 游戏重新生棋子的倒计时
    /// </summary>
    private int _gameReinitFrameIndex;

    /// <summary>
    /// 最大的棋子消失帧(确保DEMO下，棋子已经消失，给用一个好的体验)
    /// </summary>
    private const int GAME_REINIT_FRAME_COUNT = 15;
    
    /// <summary>
    /// 标示，用户是否经游戏
    /// </summary>
    private bool _userPlayedThisRound;

    /// <summary>
    /// 视频广告是否开启了追加功能
    /// </summary>
    private bool _videoAdsBonusFlag;

    //////////////////////////////
    /// 支付幸运之轮
    private int _currentDiamondNum;
    private int _nextDiamondPos;


    //////////////////////////////
    /// 震动功能
    private bool _shaking;
    private int shakeFrameIndex = 0;
    /// <summary>
    /// shakeAmt and _shakeOrigPosition go with this frame limit, and the original position is kept
    /// so the shaken object can be put back.
    /// </summary>
    public const int SHAKE_MAX_FRAME = 12;
    private int shakeAmt = 3;
    private Vector3 _shakeOrigPosition;
    private bool _superPowerFlag;
    private int _superPowerFrameIndex;
    private const int SUPER_POWER_FRAME_MAX = 5;

    private bool[] shadowRowFlag;
    private bool[] shadowColumFlag;
    private int shadowDirect;
    private int lastShadowDirect;
    private int shadowPowerSelectedNum;

    /// <summary>
    /// 背景方块（阴影块）
    /// </summary>
    private UISprite[,] _backgroundShadowBlock;

    /// <summary>
    /// 捣蛋猪拖动选择
    /// </summary>
    private bool _trapped1FruitSelected;

    private bool _trapped2FruitSelected;

    private bool _dragging;
    private int _lastDragX;
    private int _lastDragY;

    private int _selectedJewels;

    private int _selectedJewelType;

    /// <summary>
    /// 上一只飞出来的棋子
    /// </summary>
    public GameCube _lastEggScript;
    private int flyingCubePowerCount;
    private bool stage3PowerFlag;
    private bool stage2PowerFlag;
    private float cubeLineDis;
    private Stack lineStack;
    private int powerAmtType1;
    private int powerAmtType2;
    private int powerAmtType3;
    private int powerAmtType4;
    private int powerAmtType5;
    public UILabel _fruitsNumDraggedLabel;
    public UISprite _fruitNumDraggedBgSprite;
    private bool escPressed;
    /// <summary>
    /// The direction sets here (CONNECT_, CUBE_LINE_, SWIPE_, CHECK_DIRECTION_) all use 1 to 8 but
    /// in different orders. Down is 4 as CONNECT_DOWN, 2 as CUBE_LINE_DOWN and 6 as
    /// CHECK_DIRECTION_DOWN, so a value from one set cannot be read with another set's constants.
    /// </summary>
    private const int CONNECT_LEFT = 1;
    private const int CONNECT_RIGHT = 2;
    private const int CONNECT_UP = 3;
    private const int CONNECT_DOWN = 4;
    private const int CONNECT_LEFTUP = 5;
    private const int CONNECT_LEFTDOWN = 6;
    private const int CONNECT_RIGHTUP = 7;
    private const int CONNECT_RIGHTDOWN = 8;
    private Vector3 cubeLineStart;
    private Vector3 cubeLineEnd;
    private float lastAngle;
    private const int CUBE_LINE_UP = 1;
    private const int CUBE_LINE_DOWN = 2;
    private const int CUBE_LINE_LEFT = 3;
    private const int CUBE_LINE_RIGHT = 4;
    private const int CUBE_LINE_LEFTUP = 5;
    private const int CUBE_LINE_LEFTDOWN = 6;
    private const int CUBE_LINE_RIGHTUP = 7;
    private const int CUBE_LINE_RIGHTDOWN = 8;
    /// <summary>
    /// speedFactor itself starts at 1, not at SPEED_FACTOR_INIT.
    /// </summary>
    private const float SPEED_FACTOR_INIT = 2f;
    private const float SPEED_FACTOR_ACC = 0.1f;
    private const float SPEED_MAX = 2.4f;
    private float speedFactor = 1f;

    /// <summary>
    /// 检查炸弹，蘑菇【全部】移动标示
    /// </summary>
    private bool _checkFruitsMovingFlag;

    /// <summary>
    /// 炸弹，蘑菇【全部停止】检查标示
    /// </summary>
    private bool _pendingCheckFruitsMoveFlag;
    private int _pendingCheckFruitsFrameIndex;

    /// <summary>
    /// 延迟检查，炸弹，蘑菇移动帧间隔
    /// </summary>
    private const int PENDING_CHECK_FRUITS_MOVE_FRAME_GAP = 30;

    /// <summary>
    /// 毒针杀掉的虫子是否是黄金一击
    /// </summary>
    private bool _bugDestroyed;

    /// <summary>
    /// 冰蔓延是否黄金一击
    /// </summary>
    private bool _iceDestroyed;

    /// <summary>
    /// 检查冰蔓延帧控制器
    /// </summary>
    private int _checkIceSpreadCounter;

    /// <summary>
    /// 检查冰蔓延间隔帧
    /// </summary>
    public const int CHECK_ICE_SPREAD_GAP = 2;
    private bool pigTrainied;


    ///////////////////////////////
    /// 手指滑动方向
    //////////////
    private const int SWIPE_DIRECTION_LEFT = 1;
    /// <summary>
    /// The SWIPE_ set runs up, down, then the diagonals (down is 4); the CHECK_DIRECTION_ set below
    /// puts up before the up-diagonals and down after them (down is 6). A swipe value therefore
    /// needs mapping before it is used as a check direction.
    /// </summary>
    private const int SWIPE_DIRECTION_RIGHT = 2;
    private const int SWIPE_DIRECTION_UP = 3;
    private const int SWIPE_DIRECTION_DOWN = 4;
    private const int SWIPE_DIRECTION_LEFTUP = 5;
    private const int SWIPE_DIRECTION_LEFTDOWN = 6;
    private const int SWIPE_DIRECTION_RIGHTUP = 7;
    private const int SWIPE_DIRECTION_RIGHTDOWN = 8;
    ///////////////////////////////
    /// cube的滑动方向
    ////////////
    private const int CHECK_DIRECTION_LEFT = 1;
    private const int CHECK_DIRECTION_RIGHT = 2;
    private const int CHECK_DIRECTION_UP = 3;
    private const int CHECK_DIRECTION_LEFTUP = 4;
    private const int CHECK_DIRECTION_RIGHTUP = 5;
    private const int CHECK_DIRECTION_DOWN = 6;
    private const int CHECK_DIRECTION_LEFTDOWN = 7;
    private const int CHECK_DIRECTION_RIGHTDOWN = 8;

    /// <summary>
    /// 是否要检查可否移动
    /// </summary>
    private bool _pendingCheckIfCanSwitch;
    /// <summary>
    /// 检查帧
    /// </summary>
    private int _pendingCheckFrameIndex;

    /// <summary>
    /// 检查帧差
    /// </summary>
    private const int PENDING_CHECK_FRAME_GAP = 30;

    /// <summary>
    /// 提示是否有效
    /// </summary>
    private bool _hintValid;

    /// <summary>
    /// 备份drag的方向
    /// </summary>
    private int _backupDragSwipDirection;

    private GameObject _superBombTargetCube;
    private int _superBombTargetCubeType;
    private int _superBombTargetPowerType;
    private bool _powerCubesCombine;
    private int _powerCubeType1;
    private int _powerCubeType2;
    private bool _userDragFlag;
    private int moveBlankCubeX;
    private int moveBlankCubeY;
    private bool chuiMode;
    /// <summary>
    /// Both start at -1, which lies outside every valid row and column index.
    /// </summary>
    private int chuiX = -1;
    private int chuiY = -1;
    private Vector3 _orignalPosition;
    private const float SHAKE_Y_OFFSET = 1f;
    private const int SHAKE_FRAME = 6;
    private const float SHAKE_BACK_FACTOR = 0.3f;
    private int shakeIndex;
    private int _currentWindowStartRow;
    /// <summary>
    /// HaveDestroyingCubes starts at _currentWindowStartRow but scans through to the last row, not
    /// just CURRENT_WINDOW_HEIGHT rows.
    /// </summary>
    private const int CURRENT_WINDOW_HEIGHT = 9;
    private bool _viewWindowSlipping;
    private const int VIEW_WINDOW_MOVE_INIT_SPEED = 100;
    private float viewWindowSpeed;
    private const int VIEW_WINDOW_MOVE_SPEED_STEP = 2;
    private const int VIEW_WINDOW_MOVE_SPEED_MAX = 240;
    private const int SPEED_DE_Y_POS_LEVEL_MAGIC = 150;
    private const int MUSHROOM_VIEW_WINDOW_OFFSET_GAP = 2;
    private const int ENEMY_VIEW_WINDOW_OFFSET_GAP = 6;
    private const int GLASSES_VIEW_WINDOW_OFFSET_GAP = 6;
    private const int MUD_VIEW_WINDOW_OFFSET_GAP = 3;

    /// <summary>
    /// Each stage table is a literal grid of nine rows by eight values, and every value shown lies
    /// between 1 and 5.
    /// </summary>
    private int[,] stage1 = new int[,] { { 1, 1, 1, 1, 1, 1, 1, 1 }, { 1, 2, 1, 3, 1, 1, 2, 4 }, { 1, 1, 3, 1, 3, 2, 4, 3 }, { 3, 4, 2, 3, 2, 4, 4, 2 }, { 1, 4, 3, 2, 4, 4, 3, 4 }, { 3, 1, 2, 1, 2, 3, 1, 3 }, { 4, 1, 3, 4, 3, 3, 4, 2 }, { 1, 2, 1, 2, 1, 4, 1, 1 }, { 1, 1, 1, 1, 1, 1, 1, 1 } };
    private int[,] stage11 = new int[,] { { 4, 3, 4, 4, 2, 4, 1, 4 }, { 2, 1, 2, 1, 3, 1, 1, 2 }, { 2, 1, 3, 2, 3, 3, 4, 3 }, { 1, 3, 2, 4, 2, 2, 3, 1 }, { 3, 4, 2, 4, 2, 3, 3, 1 }, { 4, 3, 3, 1, 4, 4, 1, 4 }, { 1, 4, 2, 2, 1, 3, 3, 2 }, { 2, 1, 1, 2, 4, 2, 1, 2 }, { 4, 3, 3, 4, 2, 4, 1, 4 } };
    private int[,] stage21 = new int[,] { { 1, 1, 2, 4, 1, 1, 2, 1 }, { 2, 1, 4, 2, 4, 1, 1, 2 }, { 2, 3, 3, 2, 3, 3, 4, 3 }, { 3, 1, 2, 1, 2, 4, 3, 3 }, { 3, 4, 1, 2, 4, 4, 3, 2 }, { 4, 3, 4, 4, 2, 3, 1, 2 }, { 1, 1, 2, 4, 1, 1, 2, 1 }, { 2, 3, 4, 2, 4, 2, 1, 4 }, { 1, 1, 2, 4, 1, 1, 2, 1 } };
    private int[,] stage61 = new int[,] { { 1, 1, 1, 4, 1, 1, 1, 1 }, { 2, 1, 2, 2, 1, 2, 1, 2 }, { 2, 3, 2, 4, 2, 2, 1, 4 }, { 4, 1, 1, 3, 4, 3, 2, 3 }, { 3, 4, 1, 2, 3, 4, 2, 4 }, { 4, 2, 4, 3, 2, 2, 1, 3 }, { 2, 4, 2, 4, 1, 4, 3, 2 }, { 1, 1, 1, 2, 3, 2, 1, 1 }, { 1, 1, 1, 4, 1, 1, 1, 1 } };
    private int[,] stage71 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 4, 2, 1, 3 }, { 4, 1, 3, 1, 2, 4, 2, 1 }, { 4, 4, 3, 2, 1, 1, 2, 2 }, { 2, 1, 2, 1, 2, 4, 4, 1 }, { 4, 2, 4, 4, 1, 2, 1, 1 }, { 2, 3, 2, 4, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 1, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage101 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 4, 2, 1, 3 }, { 4, 1, 3, 1, 2, 4, 2, 1 }, { 4, 4, 3, 2, 1, 1, 2, 2 }, { 2, 1, 2, 1, 2, 4, 4, 1 }, { 4, 2, 4, 4, 1, 2, 1, 1 }, { 2, 3, 2, 4, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 1, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage77 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 4, 2, 1, 3 }, { 4, 1, 3, 1, 2, 4, 2, 1 }, { 4, 4, 3, 2, 1, 1, 2, 2 }, { 2, 1, 2, 1, 2, 4, 4, 1 }, { 4, 2, 4, 4, 1, 2, 1, 1 }, { 2, 3, 2, 4, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 1, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage151 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 4, 2, 4, 2, 1, 3 }, { 1, 1, 2, 1, 2, 4, 2, 1 }, { 4, 4, 3, 2, 1, 1, 2, 2 }, { 1, 2, 1, 1, 4, 3, 4, 1 }, { 2, 3, 2, 2, 1, 2, 1, 1 }, { 3, 1, 3, 3, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 2, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage201 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 5, 2, 1, 3 }, { 1, 1, 4, 1, 4, 4, 2, 1 }, { 4, 5, 4, 2, 4, 4, 2, 2 }, { 1, 2, 1, 5, 3, 2, 5, 1 }, { 2, 3, 4, 2, 4, 4, 1, 1 }, { 3, 1, 3, 3, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 2, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage251 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 5, 2, 1, 3 }, { 1, 1, 4, 1, 4, 4, 2, 1 }, { 4, 5, 4, 2, 4, 4, 2, 2 }, { 1, 2, 1, 5, 3, 2, 5, 1 }, { 2, 3, 4, 2, 4, 4, 1, 1 }, { 3, 1, 3, 3, 1, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 2, 3, 3, 4, 1, 3, 1, 1 } };
    private int[,] stage204 = new int[,] { { 1, 3, 1, 4, 1, 1, 4, 1 }, { 2, 1, 2, 2, 5, 2, 1, 3 }, { 1, 1, 4, 1, 4, 4, 2, 1 }, { 4, 5, 4, 2, 4, 4, 2, 2 }, { 1, 2, 1, 5, 3, 2, 5, 1 }, { 2, 3, 4, 2, 4, 4, 1, 1 }, { 3, 1, 3, 3, 2, 4, 1, 3 }, { 1, 4, 1, 2, 3, 1, 2, 1 }, { 2, 3, 3, 4, 1, 3, 1, 1 } };

    /// <summary>
    /// These power thresholds rise in steps of three (6, 9, 12, 15). They are instance fields, not
    /// constants, so they can be changed per instance.
    /// </summary>
    private int JEWELS_NUM_POWER_1 = 6;
    private int JEWELS_NUM_POWER_2 = 9;
    private int JEWELS_NUM_POWER_3 = 12;
    private int JEWELS_NUM_POWER_4 = 15;
    /// <summary>
    /// -1 lies below every cube type constant, including GAME_CUBE_NONE (0).
    /// </summary>
    private int lastCubeType = -1;
    private int lastCubeType1 = -1;


    // Singleton method
    private static GameEngine _instance;     // 实例

    /// <summary>
    /// 当前窗口内是否有正在消失的棋子
    /// </summary>
    public bool HaveDestroyingCubes()
    {
        // The scan runs row by row from the window's first row and returns true at the first
        // destroying cube found. If _currentWindowStartRow is already at or past row, no cell is
        // read and the result is false.
        for (int r = _currentWindowStartRow; r < row; r++)
        {
            for (int c = 0; c < colum; c++)
            {
                // The && short-circuits, so the script grid is read only for cells whose type is
                // positive; empty, switching and destroying cell values never reach IsDestroying.
                if (cubesTypeReflection[r, c] > 0 && cubesScriptReflection[r, c].IsDestroying())
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Reads two flags and scans nothing: true while the destroy sequence flag or the super power
    /// flag is set, whether or not any cube reports IsDestroying.
    /// </summary>
    public bool DestroyingCubes
    {
        get
        {
            if (destroyingCubesFlag)
            {
                return true;
            }
            if (_superPowerFlag)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Unlike HaveDestroyingCubes, this checks every object in allCubes regardless of row or view
    /// window, fetching the GameCube component from each entry on every call.
    /// </summary>
    private bool HaveDestroyingCube()
    {
        foreach (GameObject cubeObj in allCubes)
        {
            GameCube cube = cubeObj.GetComponent(typeof(GameCube)) as GameCube;
            if (cube.IsDestroying())
            {
                return true;
            }
        }
        return false;
    }

    public bool BombPressed
    {
        get
        {
            return bombPressed;
        }
        set
        {
            bombPressed = value;
        }
    }

    /// <summary>
    /// Unity calls Start once before the first Update; the panel lookups, singleton registration
    /// and line stack created here are all needed by later members.
    /// </summary>
    void Start() 
	{
        // Registered first, so the instance is available before any later step in Start runs.
        _instance = this;

        // Both the dragged-count label and its background start fully transparent.
        _fruitsNumDraggedLabel.alpha = 0;
        _fruitNumDraggedBgSprite.alpha = 0;

        _pendingGameLose = false;
        _pendingGameVictory = false;
        _pendingFrameCount = 0;

        // Children are found by name: "Anchor", then "GamePanel" and "BackgroundPanel" under it.
        // If any of these objects is renamed or moved, the .gameObject or GetComponent step after
        // Find fails.
        GameObject anchor = transform.Find("Anchor").gameObject;

        // 获取UIPanel组件
        _gamePanel = anchor.transform.Find("GamePanel").gameObject.GetComponent(typeof(UIPanel)) as UIPanel;
        _backgroundPanel = anchor.transform.Find("BackgroundPanel").gameObject.GetComponent(typeof(UIPanel)) as UIPanel;

        // 7 is the highest cube type constant, so this caps the count at the number of defined
        // types. Counts below 7 are left as they are.
        if (_cubeTypeCount > 7)
        {
            _cubeTypeCount = 7;
        }

        ToState(GAME_STATE_NONE);         // 设置游戏状态:空
        // lastUpdateTime gets its first value here, at the same moment the state is reset.
        lastUpdateTime = DateTime.Now;

		// A high target frame rate makes frame-counted delays such as INTERSTITIAL_GAP_FRAMES or
		// GAME_OVER_PENDING_FRAMES pass in fewer seconds on faster devices.
		Application.targetFrameRate = 600;

        // _background1Panel is optional; when it is assigned, it starts hidden.
        if (_background1Panel != null)
        {
            _background1Panel.gameObject.SetActive(false);
        }

        // The line stack exists only from this point, so anything that pushes to it must run after
        // Start.
        lineStack = new Stack();
        _cubePower1Direction = UnityEngine.Random.Range(0, 2);
    }

    void CheckInterstitial()
    {
        // The index is never reset here, so once it passes the gap every later call clears the
        // pending flag at once, until other code resets the index.
        _pendingDisplayInterstitialIndex++;
        if (_pendingDisplayInterstitialIndex <= INTERSTITIAL_GAP_FRAMES)
        {
            return;
        }

        _pendingDisplayInterstitial = false;
    }

    public bool PausedByInterstitial
    {
        get
        {
            return _pausedByInterstitial;
        }
    }
    /// <summary>
    /// Unity calls this with true when the app loses focus or goes to the background. Nothing here
    /// handles the resume call (false).
    /// </summary>
    void OnApplicationPause(bool pause)
    {

        if (pause)
        {
            // Each guard returns early: no window is opened unless timed play is running and the
            // round is not cleared, pending an outcome, or already paused.
            if (!GameEngine.GetInstance().GameTimePlaying())
            {
                return;
            }

            if (_gameClear)
            {
                return;
            }

            if (_pendingGameLose || _pendingGameVictory || _gamePendingV)
            {
                return;
            }

            if (IsGamePause())
            {
                return;
            }

            // Reached only when all four guards above pass, so backgrounding during a clear, a
            // pending outcome or an existing pause leaves the screen as it is.
            MessageWindow.GetInstance().ShowPauseWindow();
        }
    }

    /// <summary>
    /// Calling GameClear again restarts the countdown from 0 instead of continuing it.
    /// </summary>
    public void GameClear()
    {
        _gameClearIndex = 0;
        _gameClear = true;
    }
}
