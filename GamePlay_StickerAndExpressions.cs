/*
 * Lets the player set a face expression and place draggable stickers on the captured egg picture.
 * Start shows GameManager.tempSprite as the background, centres it, and hides any lock overlay
 * whose unlock flag is stored as false. Choosing an item either opens the store, for numbers 10
 * and up while the flag reads true, or applies the item, plays one of four particle systems and
 * closes both panels. Going back to painting or on to the ribbon scene first captures the camera
 * into tempSprite.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlay_StickerAndExpressions : MonoBehaviour
{
    GameObject BackBround;
    GameObject Spr_Expression;

    public GameObject Expression_Selection;
    public GameObject Sticker_Selection;

    public GameObject Btn_Next;

    public GameObject Expression_lock;
    public GameObject Sticker_lock;

    [SerializeField]
    private Camera _camera;

    public int resWidth = 640;
    public int resHeight = 960;

    private Texture2D _screenShot;

    private void Start()
    {
        _camera = GameObject.Find("tk2dCamera").GetComponent<Camera>();
        BackBround = GameObject.Find("BackGround");
        Spr_Expression = GameObject.Find("Spr_Expression");
        BackBround.GetComponent<SpriteRenderer>().sprite = GameManager.Instance.tempSprite;
        if (!PlayerPrefsX.GetBool("Unlock_Expressions", true))
        {
            Expression_lock.SetActive(false);
        }
        if (!PlayerPrefsX.GetBool("Unlock_Stickers", true))
        {
            Sticker_lock.SetActive(false);
        }


        // Centres the 6.4 by 9.6 unit capture, whose pivot is its bottom-left corner, on the
        // origin.
        BackBround.transform.position = new Vector2(-3.2f, -4.8f);


        ConsoliAds.Instance.ShowAd(4);
    }

    //<------- Method Start ------->

    IEnumerator Set_Expression(GameObject gm)
    {
        // A non-numeric tag makes int.Parse throw. A tag of "4", for example, loads
        // "Expressions/e4" when it is below 10 or the flag is stored as false.
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Expressions", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel; 
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        // The int overload of Random.Range excludes 5, so one of P1 to P4 plays.
        GameObject.Find("P" + UnityEngine.Random.Range(1, 5)).GetComponent<ParticleSystem>().Play();
        int number = int.Parse(gm.tag);
        Spr_Expression.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Expressions/e" + number);
        Spr_Expression.GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        Dialog_Off();
    }

    IEnumerator Set_Stickers(GameObject gm)
    {
        if (int.Parse(gm.tag) >= 10 && PlayerPrefsX.GetBool("Unlock_Stickers", true))
        {
            GameManager.Instance.sceneNo = Application.loadedLevel; 
            Application.LoadLevel("Store_Scene");
            yield break;
        }
        GameObject.Find("P" + UnityEngine.Random.Range(1, 5)).GetComponent<ParticleSystem>().Play();
		// Instantiate without a position keeps the button's world position, and SetParent keeps it
		// as well, so the sticker appears where its button was. The clone's tk2dButton is disabled
		// and Drag is added so it can be moved.
		GameObject clon = Instantiate(gm);
        int number = int.Parse(gm.tag);
        clon.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Stickers/s" + number);
        clon.GetComponent<tk2dButton>().enabled = false;
        clon.AddComponent<Drag>();
        clon.transform.SetParent(GameObject.Find("Clown_Obj").transform);
        yield return new WaitForSeconds(0.1f);
        Dialog_Off();
    }

    void Expression_Selection_On()
    {
        Btn_Next.SetActive(true);
        Expression_Selection.SetActive(true);
    }
    void Sticker_Selection_On()
    {
        Btn_Next.SetActive(true);
        Sticker_Selection.SetActive(true);
    }

    /// <summary>
    /// Clears both panels; Btn_Next stays active once any panel has been opened.
    /// </summary>
    void Dialog_Off()
    {
        Expression_Selection.SetActive(false);
        Sticker_Selection.SetActive(false);
    }

    void Goto_EggPainting()
    {
        StartCoroutine(ScreanShort());
        Application.LoadLevel("GamePlay_EggPainting");
    }

    void Goto_GamePlay_Set_Ribbon_Present_Background()
    {
        // The ribbon scene's Start shows GameManager.tempSprite, which this capture sets.
        StartCoroutine(ScreanShort());
        Application.LoadLevel("GamePlay_Set_Ribbons_Presents_background");
    }

    #region Screnshot

    private IEnumerator ScreanShort()
    {
        // Gives the loaded scene's name followed by "1".
        GameManager.Instance.imgName = Application.loadedLevelName + 1;

        yield return new WaitForEndOfFrame();

        // Renders _camera off screen at resWidth by resHeight and reads the pixels back. It then
        // restores the camera and the active render target before freeing the texture.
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

        // Only logged; no file is written.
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
