/*
 * Spawns floating text from a prefab under a given parent and styles its label by the first
 * character of the message. A leading "+" or "-" uses the number font, and any other text uses the
 * message font. The singleton is registered in Start, so GetInstance returns null until Start has
 * run. The prefab needs a FloatingText component on its root and a child named "textLabel" that
 * carries a UILabel.
 */
using UnityEngine;

public class FloatingTextManager : MonoBehaviour {
    public GameObject floatingTextPrefab;

    public UIFont _numberFont;
    public UIFont _messageFont;

    private static FloatingTextManager _instance;
    /// <summary>
    /// Holds only the most recently spawned text, and each DisplayTextAt call overwrites it.
    /// </summary>
    private GameObject _currentText;

    void Start() {
        _instance = this;
    }

    public static FloatingTextManager GetInstance() {
        return _instance;
    }

    /// <summary>
    /// scale is applied to all three axes alike and floatSpeed is passed to FloatingText.SetYStep.
    /// x and y are in the parent's local space, and z is fixed at -2.
    /// </summary>
    public void DisplayTextAt(Transform parent, float x, float y, string message, float scale, float floatSpeed) {
        _currentText = Instantiate(floatingTextPrefab);
        _currentText.transform.parent = parent;
        _currentText.transform.localScale = new Vector3(scale, scale, scale);
        _currentText.transform.localPosition = new Vector3(x, y, -2);
        FloatingText floatingText = _currentText.GetComponent(typeof(FloatingText)) as FloatingText;
        floatingText.SetYStep(floatSpeed);

        UILabel label = _currentText.transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
        label.text = message;


        // Only the first character decides the style, so "+50" is drawn black, "-50" red and
        // "Combo" white.
        if (message.StartsWith("+"))
        {
            label.color = new Color(0, 0, 0, 1.0f);
            label.font = _numberFont;
            // Each branch sets the font before MakePixelPerfect, so the resize uses the font just
            // assigned.
            label.MakePixelPerfect();

        }
        else if (message.StartsWith("-"))
        {
            label.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            label.font = _numberFont;
            label.MakePixelPerfect();
        }
        else
        {
            label.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            label.font = _messageFont;
            label.MakePixelPerfect();
        }

        
    }

    /// <summary>
    /// This overload keeps scale 1 and never calls SetYStep; "+" is drawn green here and other
    /// messages yellow, unlike the overload above.
    /// </summary>
    public void DisplayTextAt(Transform parent, float x, float y, string message) {
        _currentText = Instantiate(floatingTextPrefab);

        _currentText.transform.parent = parent;
        _currentText.transform.localScale = new Vector3(1,1,1);
        _currentText.transform.localPosition = new Vector3(x,y,-2);
        UILabel label = _currentText.transform.Find("textLabel").GetComponent(typeof(UILabel)) as UILabel;
        label.text = message;


        if (message.StartsWith("+"))
        {
            label.color = new Color(0, 1.0f, 0, 1.0f);
            label.font = _numberFont;
            label.MakePixelPerfect();

        }
        else if (message.StartsWith("-"))
        {
            label.color = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            label.font = _numberFont;
            label.MakePixelPerfect();
        }
        else {
            label.color = new Color(1.0f, 1.0f, 0, 1.0f);
            label.font = _messageFont;
            label.MakePixelPerfect();
        }

        
        
    }

}
