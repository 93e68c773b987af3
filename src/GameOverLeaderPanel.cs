using UnityEngine;

public class GameOverLeaderPanel : MonoBehaviour {
	
	private static GameOverLeaderPanel _instance;

	public GameObject itemPrefab;
	public GameObject adsItemPrefab;

	private UIGrid grid;

	// Use this for initialization
	void Start () {
		_instance = this;

		grid = transform.Find("grid").GetComponent(typeof(UIGrid)) as UIGrid;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static GameOverLeaderPanel GetInstance()
	{
		return _instance;
	}


	public void ConstructLeaderBoard()
	{
		
		int numChildren = grid.transform.childCount;
		for (int i = 0 ;i < numChildren  ; i++ )
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		grid.transform.DetachChildren();
		grid.Reposition();


		GameObject item = Instantiate(adsItemPrefab);
		
		UILabel nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		UILabel priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		UISprite appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		UISprite appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象

		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "LOADING... LEADBOARD...";
		nameLabel.maxLineCount = 2;
		priceLabel.alpha = 0;
		appIcon.alpha = 0;
		appBookmark.alpha = 0;
		
		

		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel  = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Hex Maze";
		#if UNITY_ANDROID
		priceLabel.text = "[FREE]";
		#else
		priceLabel.text = "[FREE, 10MB]";
		#endif
		appIcon.spriteName = "hex maze";
		appBookmark.spriteName = "new arrival";
		
		AdsAppClick appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_HEX_MAZE);


		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Pop Stone";
		#if UNITY_ANDROID
		priceLabel.text = "[FREE]";
		#else
		priceLabel.text = "[FREE, 13MB]";
		#endif
		appIcon.spriteName = "pop stone";
		appBookmark.spriteName = "free";
		
		appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_POP_STONE);

		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Pop Star HD FULL";
		#if UNITY_ANDROID
		priceLabel.text = "[$0.99]";
		#else
		priceLabel.text = "[$0.99, 40MB]";
		#endif
		appIcon.spriteName = "pop star";
		appBookmark.spriteName = "hot";
		
		appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_POP_STAR);

		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Galactic Gem";
		#if UNITY_ANDROID
		priceLabel.text = "[FREE]";
		#else
		priceLabel.text = "[FREE, 6MB]";
		#endif
		appIcon.spriteName = "galactic gem";
		appBookmark.spriteName = "new arrival";
		
		appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_GALACTIC_GEM);

		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "Super Jewels Quest";
		#if UNITY_ANDROID
		priceLabel.text = "[FREE]";
		#else
		priceLabel.text = "[FREE, 13MB]";
		#endif
		appIcon.spriteName = "super jewels quest";
		appBookmark.spriteName = "free";
		
		appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_SUPER_JEWEL_QUEST);

		item = Instantiate(adsItemPrefab);
		
		nameLabel = item.transform.Find ("Name-Label").GetComponent(typeof(UILabel)) as UILabel;//取得成员的名字控件
		priceLabel = item.transform.Find ("Price-Label").GetComponent(typeof(UILabel)) as UILabel;
		appIcon = item.transform.Find ("App-Icon").GetComponent(typeof(UISprite)) as UISprite;//取得图标对象
		
		appBookmark = item.transform.Find ("App-bookmark").GetComponent(typeof(UISprite)) as UISprite;//取得书签对象
		
		item.transform.parent = grid.transform;
		item.transform.localScale = new Vector3(1,1,1);
		item.transform.localPosition = new Vector3(0,0,0);
		
		nameLabel.text = "JewelsQuest!";
		#if UNITY_ANDROID
		priceLabel.text = "[$0.99]";
		#else
		priceLabel.text = "[$0.99, 30MB]";
		#endif
		appIcon.spriteName = "jewelsquest";
		appBookmark.spriteName = "hot";
		
		appClickScript = item.GetComponent(typeof(AdsAppClick)) as AdsAppClick;
		appClickScript.SetAppID(AdsAppClick.APP_ID_JEWELSQUEST);
		
		grid.Reposition();
	}
}
