/*
 * Store screen that shows one item page at a time from the children of StoreItems, with back and
 * next buttons for paging and a buy handler for each item. item_Number is static, so the page last
 * viewed is kept when the scene loads again.
 */
using UnityEngine;

public class Store_Scene : MonoBehaviour
{
    public GameObject Btn_Back;
    public GameObject Btn_Next;
    public GameObject StoreItems;
	public static int item_Number=0;
    void Start()
    {
        SetScene();
		ConsoliAds.Instance.ShowAd (6);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SetScene()
    {
        Btn_Back.SetActive(true);
        Btn_Next.SetActive(true);
        // The back button hides on page 0 and the next button on page 7, so paging stays within
        // children 0 to 7.
        if (item_Number == 0)
            Btn_Back.SetActive(false);
        if (item_Number == 7)
            Btn_Next.SetActive(false);
        for (int i = 0; i < StoreItems.transform.childCount; i++)
        {
            StoreItems.transform.GetChild(i).gameObject.SetActive(false);
        }
		StoreItems.transform.GetChild (item_Number).gameObject.SetActive (true);
    }
    void On_Purches_Item_Click(GameObject gm)
    {
      PlayPartical(gm);
		// The button's tag is parsed as an index into the goods list, so each purchase button
		// needs a numeric tag.
		Soomla.Store.StoreInventory.BuyItem (Soomla.SoomlaTest.goods [int.Parse (gm.tag)].ItemId);
    }
    void On_Btn_Next_Click()
    {
		item_Number++;
        SetScene();
    }
    void On_Btn_Back_Click()
    {
		item_Number--;
        SetScene();
    }
    void Goto_GamePlay()
    {
		print ("Screan No ="+GameManager.Instance.sceneNo);
        Application.LoadLevel(GameManager.Instance.sceneNo);
    }

    void PlayPartical(GameObject gm)
    {
        // Child 0 of Particals is skipped; only children 1 onward are moved to the button, and a
        // random one of them plays.
        for (int i = 1; i < GameObject.Find("Particals").transform.childCount; i++)
        {
            GameObject.Find("Particals").transform.GetChild(i).transform.position = gm.transform.position;
        }
        GameObject.Find("Particals").transform.GetChild(Random.Range(1, GameObject.Find("Particals").transform.childCount)).gameObject.GetComponent<ParticleSystem>().Play();
    }
}
