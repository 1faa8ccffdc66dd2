/*
 * Runs the decorating step, where the player adds a ribbon, draggable presents and a background
 * over the egg picture captured by an earlier scene. Start shows GameManager.tempSprite on the
 * BackGround object and hides any lock overlay whose unlock flag is stored as false. Each Set_
 * coroutine either sends the player to the store for numbers 10 and up, or applies the chosen
 * item, plays one of four particle systems and closes every selection panel. Leaving for the
 * sticker scene captures the camera into tempSprite again. End_Game swaps the toolbar for the
 * ending buttons.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay_Set_Ribbon_Present_Background : MonoBehaviour
{

    //Global Variable
    Vector3 MyparticalPoint;
    GameObject BackBround;
    GameObject Spr_Ribbon;

    public GameObject Ribbons_Selection;
    public GameObject Present_Selection;
    public GameObject BackGround_Selection;

    public GameObject Btn_Next;

    public GameObject Ribbons_lock;
    public GameObject Present_lock;
    public GameObject BackGround_lock;

    [SerializeField]
    private Camera _camera;

    public int resWidth = 640;
    public int resHeight = 960;

    private Texture2D _screenShot;

    private void Start()
    {
        _camera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
        BackBround = GameObject.Find("BackGround");
        Spr_Ribbon = GameObject.Find("Spr_Ribbon");
        BackBround.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.tempSprite;

        // Each flag defaults to true, so only a stored false hides its lock overlay.
        if(!PlayerPrefsX.GetBool("Unlock_Ribbons", true))
        {
            Ribbons_lock.SetActive(false);
        }

        if (!PlayerPrefsX.GetBool("Unlock_Presents", true))
        {
            Present_lock.SetActive(false);
        }

        if (!PlayerPrefsX.GetBool("Unlock_Background", true))
        {
            BackGround_lock.SetActive(false);
        }

        // The captured sprite is 6.4 by 9.6 units with a bottom-left pivot, so this offset centres
        // it on the origin.
        BackBround.transform.position = new Vector2(-3.2f, -4.8f);
        
        ConsoliAds.Instance.ShowAd(5);

    }

    //<------- Method Start ------->

    Vector3 getPostion()
    {
        MyparticalPoint = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));       // z axis is must for Camera Distance
        return MyparticalPoint;
    }

    IEnumerator Set_Ribbion(GameObject gm)
    {
        // Tags are parsed as numbers. Numbers 10 and above lead to the store while the ribbon flag
        // reads true, and the current scene index is saved in sceneNo first.
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Ribbons", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel;
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        // The int overload of Random.Range excludes the upper bound, so this plays one of P1 to
        // P4.
        GameObject.Find("P" + UnityEngine.Random.Range(1, 5)).GetComponent<ParticleSystem>().Play();
        int number = int.Parse(gm.tag);
        // A tag of "2", for example, loads "Ribbons/r2"; the renderer is enabled so the ribbon
        // shows even if it was off.
        Spr_Ribbon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Ribbons/r" + number);
        Spr_Ribbon.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Dialog_Off();
    }
    IEnumerator Set_Present(GameObject gm)
    {
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Presents", true))
        {
                GameManager.Instance.sceneNo = Application.loadedLevel; 
            Application.LoadLevel("Store_Scene");
            yield break;
            }
        GameObject.Find("P" + UnityEngine.Random.Range(1,5)).GetComponent<ParticleSystem>().Play();
        // The picked button itself is cloned. Its tk2dButton is turned off so the copy no longer
        // acts as a picker, Drag makes it movable, and sorting order 10 draws it above lower
        // orders on the same layer.
        GameObject clon = Instantiate(gm);
        int number = int.Parse(gm.tag);
        clon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Presents/p" + number);
        clon.GetComponent<tk2dButton>().enabled = false;
        clon.AddComponent<Drag>();
        clon.GetComponent<Renderer>().sortingOrder = 10;
        clon.transform.SetParent(GameObject.Find("Clown_Obj").transform);
        // The clone starts at the centre of the view.
        clon.transform.position = new Vector2(0, 0);
        yield return new WaitForSeconds(0.1f);
        Dialog_Off();
    }


    IEnumerator Set_BackGround(GameObject gm)
    {
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Background", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel;
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        GameObject.Find("P" + UnityEngine.Random.Range(1, 5)).GetComponent<ParticleSystem>().Play();
        int number = int.Parse(gm.tag);
        // Change_backGround is looked up by name on each call; GameObject.Find returns only active
        // objects, so that object must be active for this to work.
        GameObject.Find("Change_backGround").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("BG/bg_" + number);
        GameObject.Find("Change_backGround").GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Dialog_Off();
    }

    void Ribbion_Selection_On()
    {
        // Unlike the painting scene, opening a panel here takes no screenshot.
        Btn_Next.SetActive(true);
        Ribbons_Selection.SetActive(true);
    }
    void Present_Selection_On()
    {
        Btn_Next.SetActive(true);
        Present_Selection.SetActive(true);
    }

    void Background_Selection_On()
    {
        Btn_Next.SetActive(true);
        BackGround_Selection.SetActive(true);
    }


    void Dialog_Off()
    {
        // Closes all three panels regardless of which one was open; Btn_Next stays on.
        Ribbons_Selection.SetActive(false);
        Present_Selection.SetActive(false);
        BackGround_Selection.SetActive(false);
    }

    void Goto_GamePlay_StickerAndExpressions()
    {
        // The capture is stored in GameManager.tempSprite, which the sticker scene's Start puts on
        // its background.
        StartCoroutine(ScreanShort());
        Application.LoadLevel("GamePlay_StickerAndExpressions");
    }

    //End
    void End_Game()
    {
        // Find sees only active objects, so the Ending_Buttons parent must be active for this
        // lookup to succeed. Only its first three children are switched on; any further children
        // keep their state.
        GameObject.Find("Buttons").SetActive(false);
        GameObject.Find("Ending_Buttons").transform.GetChild(0).gameObject.SetActive(true);
        GameObject.Find("Ending_Buttons").transform.GetChild(1).gameObject.SetActive(true);
        GameObject.Find("Ending_Buttons").transform.GetChild(2).gameObject.SetActive(true);
                 
    }

    void Replay()
    {
        Application.LoadLevel("Egg_Selection");
    }

    void GotoHome()
    {
        Application.LoadLevel("MainMenu");
    }

    #region Screnshot

    private IEnumerator ScreanShort()
    {
        // Appending 1 gives the loaded scene's name followed by "1".
        GameManager.Instance.imgName = Application.loadedLevelName + 1;

        yield return new WaitForEndOfFrame();

        // Same render-to-texture capture as the painting scene, but no sprite is shown in this
        // scene and no strokes are cleared.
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

        // The path is only logged; no file is written.
        string filename = ScreenShotName(resWidth, resHeight);
        Debug.Log(string.Format("Took screenshot to: {0}", filename));
        GameManager.Instance.tempSprite = Sprite.Create(_screenShot, new Rect(0, 0, resWidth, resHeight), new Vector2(0, 0));
    }

    public static string ScreenShotName(int width, int height)
    {
        return string.Format("{0}/screenshots/screen_{1}x{2}_{3}.png",
                             Application.dataPath,
                             width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    #endregion Screnshot

    //<------- Method End ------->

}
