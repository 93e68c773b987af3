// Stand-in for NGUI 2.x: the widgets keep what the scripts set on them (nothing is drawn); UIGrid
// lays its children out in a grid.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;
	public float alpha { get { return color.a; } set { color.a = value; } }
	public void MarkAsChanged() { }
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
	public float fillAmount = 1;
}

public class UIFont : MonoBehaviour { }

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }
	public string text = "";
	public UIFont font;
	public Effect effectStyle;
	public int maxLineCount;
}

public class UITexture : UIWidget
{
	public Material material;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
	public void ForceUpdate() { }
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

public class UIInput : MonoBehaviour
{
	public string text = "";
}

public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200;
	public float cellHeight = 200;

	/// <summary>Lays the active children out left to right, top to bottom, in their order.</summary>
	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in ChildList())
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(cellWidth * x, -cellHeight * y, child.localPosition.z);
			i++;
		}
	}

	System.Collections.Generic.List<Transform> ChildList()
	{
		System.Collections.Generic.List<Transform> list = new System.Collections.Generic.List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			if (transform.GetChild(i).gameObject.activeSelf) list.Add(transform.GetChild(i));
		return list;
	}
}
