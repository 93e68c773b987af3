/*
 * Debug label that shows, every frame, its cell coordinates, the engine's cube type for that cell,
 * and "-T" or "-F" for whether a cube object exists there. The cell defaults to (0,0) until
 * SetCoordinates is called.
 */
using UnityEngine;

public class CubeTestScript : MonoBehaviour
{
    int xCo;
    int yCo;

    UILabel _label;

    // Use this for initialization
    void Start()
    {
        _label = transform.GetComponent( typeof (UILabel)) as UILabel;
    }

    // Update is called once per frame
    void Update()
    {
        // Scale and red colour are forced every frame, which overrides any other setting.
        transform.localScale = new Vector3(18, 18, 1);
        _label.color = new Color(1,0,0,1);
        _label.text = "(" + xCo + "," + yCo + ")"  + GameEngine.GetInstance().GetCubeType( xCo, yCo) + ":" + (!GameEngine.GetInstance ().HasCubeObject(xCo, yCo) ? "-F" : "-T");
    }

    public void SetCoordinates( int x, int y )
    {
        xCo = x;
        yCo = y;
    }
}
