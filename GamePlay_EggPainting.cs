/*
 * Lets the player pick a pattern or glitter sprite for the egg and then paint on it by dragging a
 * brush object. Start tints the white egg with the colour held in GameManager and hides any lock
 * overlay whose unlock flag is stored as false. Picking an item either opens the store or swaps
 * the coloured egg's sprite and closes the dialog, and closing the dialog is what turns painting
 * on. Opening a dialog, or leaving for the sticker scene, first captures the camera into a sprite.
 * That sprite replaces the painted strokes and is handed on through GameManager.tempSprite.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay_EggPainting : MonoBehaviour
{
    //Global Variable
    Vector3 MyparticalPoint;

    GameObject White_Egg;
    GameObject Color_Egg;

    public GameObject Pattern_Selection;
    public GameObject Glitter_Selection;

    public GameObject Clown_Obj;
    public GameObject Btn_Next;

    public GameObject Pattern_lock;
    public GameObject Glitter_lock;
    /// <summary>
    /// Starts true, so painting stays off until a selection calls Close_Dialog; while it is true,
    /// Update parks the brush far from the egg so no stroke can be stamped.
    /// </summary>
    bool IsDialogBoxOpen = true;

    [SerializeField]
    private Camera _camera;

    public int resWidth = 640;
    public int resHeight = 960;

    private Texture2D _screenShot;

    private void Start()
    {
        White_Egg = GameObject.Find("White_Egg");
        Color_Egg = GameObject.Find("Color_Egg");

        White_Egg.GetComponent<SpriteRenderer>().color = GameManager.Instance.EggColor;
        _camera = GameObject.Find("tk2dCamera").GetComponent<Camera>();

        // The flag is read with a default of true, so a missing key keeps the lock overlay
        // showing; only a stored false hides it.
        if (!PlayerPrefsX.GetBool("Unlock_Patterns", true))
        {
            Pattern_lock.SetActive(false);
        }

        if (!PlayerPrefsX.GetBool("Unlock_Glitter", true))
        {
            Glitter_lock.SetActive(false);
        }


        // Sprite.Create uses 100 pixels per unit by default, so the 640x960 capture with its pivot
        // at the bottom-left spans 6.4 by 9.6 units; placing it at (-3.2, -4.8) centres it on the
        // origin.
        GameObject.Find("screenshot").transform.position = new Vector2(-3.2f, -4.8f);
        
        ConsoliAds.Instance.ShowAd(3);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject.Find("Mask").transform.position = getPostion();
        }

        if (IsDialogBoxOpen)
        {

            // This runs after the mouse-down move, so an open dialog wins and the brush sits at
            // (100, 100) for the rest of the frame.
            GameObject.Find("Mask").transform.position = new Vector2(100, 100);
        }

        // Each frame the button is held and the brush overlaps the egg, one clone is stamped, so
        // holding the button paints a continuous trail.
        if (GameObject.Find("Mask").GetComponent<Collider2D>().bounds.Intersects(GameObject.Find("White_Egg").GetComponent<Collider2D>().bounds) && Input.GetMouseButton(0))
        {
            // Each stamp has its collider turned off and is parented under the object found as
            // Clown_Obj, whose children ScreanShort destroys once they are baked into the capture.
            GameObject clon = Instantiate(GameObject.Find("Mask"));
            clon.transform.position = getPostion();
            clon.GetComponent<Collider2D>().enabled = false;
            clon.transform.SetParent(GameObject.Find("Clown_Obj").transform);
        }
    }

    Vector3 getPostion()
    {
        MyparticalPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));       // z axis is must for Camera Distance
        return MyparticalPoint;
    }

    //<------- Method Start ------->
    IEnumerator Select_Glitter(GameObject gm)
    {
        // The item's tag is parsed as its number, so a non-numeric tag throws. Numbers 10 and up
        // go to the store while the glitter flag reads true (its default), after saving the
        // current scene index in sceneNo. Otherwise a tag of "3", for example, loads the Resources
        // sprite "glitter/g3".
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Glitter", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel;
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        int number = int.Parse(gm.tag);
        Color_Egg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("glitter/g" + number);
        yield return new WaitForSeconds(0.2f);
        Close_Dialog();
    }

    IEnumerator Select_Pattern(GameObject gm)
    {
        // Same rule as Select_Glitter, using the pattern flag and the "pattern/p" prefix, but the
        // dialog closes after 0.1 s instead of 0.2 s.
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Patterns", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel;
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        int number = int.Parse(gm.tag);
        Color_Egg.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("pattern/p" + number);
        yield return new WaitForSeconds(0.1f);
        Close_Dialog();
    }

    IEnumerator Pattern_Selection_On()
    {
        Btn_Next.SetActive(true);
        // The capture waits for the end of this frame, while this coroutine resumes on a later
        // frame, so the picture is taken before the selection panel appears and before painting is
        // locked.
        StartCoroutine(ScreanShort());
        yield return new WaitForSeconds(0f);
        IsDialogBoxOpen = true;
        Pattern_Selection.SetActive(true);
    }

    IEnumerator Glitter_Selection_On()
    {
        Btn_Next.SetActive(true);
        StartCoroutine(ScreanShort());
        yield return new WaitForSeconds(0f);
        IsDialogBoxOpen = true;
        Glitter_Selection.SetActive(true);
    }

    void Close_Dialog()
    {
        Glitter_Selection.SetActive(false);
        Pattern_Selection.SetActive(false);
        IsDialogBoxOpen = false;
    }

    void goto_EggBoiling()
    {
        Application.LoadLevel("Egg Boiling");
    }

    void goto_GamePlay_StickerAndExpressions()
    {
        StartCoroutine(ScreanShort());
        Application.LoadLevel("GamePlay_StickerAndExpressions");
    }

    void goto_EggPainting()
    {
        Application.LoadLevel("GamePlay_EggPainting");
    }

    private IEnumerator ScreanShort()
    {
        // String concatenation appends "1", so in the scene GamePlay_EggPainting this sets imgName
        // to "GamePlay_EggPainting1".
        GameManager.Instance.imgName = Application.loadedLevelName + 1;

        yield return new WaitForEndOfFrame();

        // Renders _camera into a 640x960 texture with a 24-bit depth buffer and copies it into the
        // CPU-side texture. It then detaches and destroys the render texture so the camera draws
        // to the screen again.
        RenderTexture rt = new RenderTexture(resWidth, resHeight, 24);
        _camera.targetTexture = rt;
        _screenShot = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        _camera.Render();
        RenderTexture.active = rt;
        _screenShot.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        _screenShot.Apply();
        _camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        // The path is only written to the log; nothing is saved to it here.
        string filename = ScreenShotName(resWidth, resHeight);
        Debug.Log(string.Format("Took screenshot to: {0}", filename));
        Sprite tempSprite = Sprite.Create(_screenShot, new Rect(0, 0, resWidth, resHeight), new Vector2(0, 0));

        // A second sprite over the same texture goes to GameManager, where the sticker scene's
        // Start picks it up as its background.
        GameManager.Instance.tempSprite = Sprite.Create(_screenShot, new Rect(0, 0, resWidth, resHeight), new Vector2(0, 0));
        GameObject.Find("screenshot").GetComponent<SpriteRenderer>().sprite = tempSprite;

        yield return new WaitForSeconds(0);

        // Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
        // and indexing by i reaches every stroke.
        for (int i = 0; i < Clown_Obj.transform.childCount; i++)
        {
            Destroy(Clown_Obj.transform.GetChild(i).gameObject);
        }
    }

    public static string ScreenShotName(int width, int height)
    {
        // Builds a path under the data folder, stamped with the current local time to the second.
        return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",
                             Application.dataPath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }
}
