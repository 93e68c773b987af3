using UnityEngine;

public class CloseSettingButton : MonoBehaviour
{

    UISprite _targetSprite;

    // Use this for initialization
    void Start()
    {
        _targetSprite = GetComponent (typeof(UISprite)) as UISprite;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnClick ()
    {
        MusicManager.GetInstance ().PlayButtonClickSound();
        MessageWindow.GetInstance ().CloseSettingWindow ();
    }
}
