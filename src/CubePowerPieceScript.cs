/*
 * Moves a power streak across the board at SPEED units per second in one of four directions. It
 * stretches its body sprite sideways and cycles its frame sprite. Every frame it asks the game
 * engine to destroy the cube in the tile under it. Once it is more than BOUNDS_MARGIN past any
 * board edge it destroys itself. Until SetDirection is called it uses DIRECT_UP, which lowers y.
 */
using UnityEngine;

public class CubePowerPieceScript : MonoBehaviour
{
    public const int DIRECT_UP = 1;
    public const int DIRECT_DOWN = 2;
    public const int DIRECT_LFET = 3;
    public const int DIRECT_RIGHT = 4;
    /// <summary>
    /// Multiplied by Time.deltaTime below, so this is 1500 units per second.
    /// </summary>
    private const int SPEED = 1500;
    private const float scaleStep = 3.0f;
    private const float alphaStep = 0.008f;

    private const int BOUNDS_MARGIN = 500;

    private UISprite _sprite;
    private UISprite _frameSprite;

    private int frameIndex;
    private const int FRAME_GAP = 4;

    private const float SCALE_STEP = 0.6f;

    private Vector3 origBodyScale;

    // Use this for initialization
    void Start()
    {
        _sprite = transform.Find("CubePowerPiece").GetComponent( typeof (UISprite)) as UISprite;
        _frameSprite = transform.Find("powerPiece1").GetComponent( typeof (UISprite)) as UISprite;

        origBodyScale = _sprite.transform.localScale;

        // The frame sprite gets the higher depth so it draws over the body sprite.
        _sprite.depth = 61;
        _frameSprite.depth = 62;

        transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // DIRECT_UP lowers y and DIRECT_DOWN raises it. Any other value leaves the position
        // unchanged.
        switch (direction)
        {
            case DIRECT_UP:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_DOWN:
                transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + SPEED * Time.deltaTime, transform.localPosition.z);
                break;
            case DIRECT_LFET:
                transform.localPosition = new Vector3(transform.localPosition.x - SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
            case DIRECT_RIGHT:
                transform.localPosition = new Vector3(transform.localPosition.x + SPEED * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
                break;
        }

        // Only x is stretched, by 60% per second compounded each frame. At 60 fps each frame
        // multiplies it by 1.01.
        _sprite.transform.localScale = new Vector3(_sprite.transform.localScale.x * (1 + SCALE_STEP * Time.deltaTime), _sprite.transform.localScale.y, _sprite.transform.localScale.z);

        frameIndex++;

        if (frameIndex % FRAME_GAP == 0)
        {
            // The sprite changes every 4 updates. frameIndex 4, 8, 12 and 16 give powerPiece1,
            // powerPiece3, powerPiece1 and powerPiece2, a cycle of 16 updates.
            switch ((frameIndex / FRAME_GAP) % 4)
            {
                 case 0:
                    _frameSprite.spriteName = "powerPiece2";
                    break;
                case 1:
                    _frameSprite.spriteName = "powerPiece1";
                    break;
                case 2:
                    _frameSprite.spriteName = "powerPiece3";
                    break;
                case 3:
                    _frameSprite.spriteName = "powerPiece1";
                    break;
            }
        }

        // Left edge is -500 and right edge is tileWidth * colum + 500.
        if (transform.localPosition.x < (0 - BOUNDS_MARGIN) )
        {
            Destroy(gameObject);
        }

        if (transform.localPosition.x > (GameEngine.GetInstance().tileWidth * GameEngine.GetInstance().colum + BOUNDS_MARGIN))
        {
            Destroy(gameObject);
        }

        // The lower limit is 500 below the current window's start row, and the upper limit is 500
        // above the top row.
        if (transform.localPosition.y < (GameEngine.GetInstance().tileHeight * GameEngine.GetInstance ().CurrentWindowStartRow - BOUNDS_MARGIN))
        {
            Destroy(gameObject);
        }

        if (transform.localPosition.y > (GameEngine.GetInstance().tileHeight * GameEngine.GetInstance().row + BOUNDS_MARGIN))
        {
            Destroy(gameObject);
        }


        // Destroy is deferred to the end of the frame, so this call still runs on the frame the
        // piece leaves the bounds. The row comes from y and the column from x, both cut toward
        // zero. Example: y 250 with tileHeight 100 gives row 2, and y -50 also gives row 0.
        GameEngine.GetInstance().DestroyCubeByPower((int)(transform.localPosition.y / GameEngine.GetInstance().tileHeight),
                                                        (int)(transform.localPosition.x / GameEngine.GetInstance().tileWidth));
    }

    private int direction = DIRECT_UP;

    /// <summary>
    /// Takes one of the DIRECT_ constants.
    /// </summary>
    public void SetDirection(int direct)
    {
        direction = direct;
    }
}
