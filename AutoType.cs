/*
 * Plays a story on a UI Text: up to five messages are typed letter by letter while a narration
 * clip plays, then the story images cross-fade and the next message starts. The counter i links
 * the parts: it picks clip "sb"+i, images "Image"+i and "Image"+(i+1), and the message that
 * postMessageRead loads. After the fifth message, scene index 2 loads. onSkip cuts a message short
 * and runs the same advance after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AutoType : MonoBehaviour
{
	public AudioClip sound ;
    public float letterPause = 0.2f;
	 /// <summary>
	 /// Starts at 1 and rises by one per advance, in TypeText or onSkip; values 2 to 5 select
	 /// message2 to message5.
	 /// </summary>
	 int i = 1;
     public string message;
     public string message2;
     public string message3;
     public string message4;
     public string message5;

     public GameObject obj1;
     public GameObject obj2;
     public GameObject skip;
     private bool fadeStart;
     private bool skipPressed;

     void Start()
     {
        GetComponent<Text>().text = string.Empty;
        StartCoroutine(TypeText());
     }

     IEnumerator TypeText()
     {
		// Background music drops to a quarter volume while narration plays and is restored after
		// the 2.5 s pause.
		GameObject.Find("storyBg").GetComponent<AudioSource>().volume = 0.25f;
		GameObject.Find("sb"+i).GetComponent<AudioSource>().Play();
         foreach (char letter in message.ToCharArray())
         {
             if (skipPressed)  break;
             GetComponent<Text>().text += letter;
		   	yield return new WaitForSeconds(letterPause);
         }
		yield return new WaitForSeconds(2.5f);
		GameObject.Find("storyBg").GetComponent<AudioSource>().volume = 1f;
		 if(!skipPressed)
		 	{
			 
              fadeStart = true;
             GetComponent<Text>().text=string.Empty;
             obj1 = GameObject.Find("Image" + i);   
             obj2 = GameObject.Find("Image" + (i + 1));
             i++;
             StartCoroutine(postMessageRead());
             Debug.Log("letter typing completed");
		 }

     }
    
     IEnumerator postMessageRead()
     {
		if(i==2)
			message =message2;
		if(i ==3)
					message =message3;
		if(i==4)
					message =message4;
		if(i==5)
					message =message5;

         yield return new WaitForSeconds(0.1f);
         // Once i reaches 6 after the fifth message, the scene with build index 2 loads instead of
         // typing again.
         if(i<=5){
             GetComponent<Text>().text = string.Empty;
             skipPressed = false;
             StartCoroutine(TypeText());
         }
         else{
		    Application.LoadLevel (2);
         }
     }

     public void onSkip()
     {
         StopAllCoroutines();

		 GameObject.Find("storyBg").GetComponent<AudioSource>().volume = 1f;
		// If clip i is no longer playing, the previous clip i-1 is stopped instead.
		if(GameObject.Find("sb"+i).GetComponent<AudioSource>().isPlaying){
			GameObject.Find("sb"+i).GetComponent<AudioSource>().Stop();
		}else{
		GameObject.Find("sb"+(i-1)).GetComponent<AudioSource>().Stop();

		}
         skipPressed = true;
         skip.SetActive(false);
         GetComponent<Text>().text =string.Empty;
         fadeStart = true;
         obj1 = GameObject.Find("Image" + i);
         obj2 = GameObject.Find("Image" + (i + 1));
         i++;
         StartCoroutine(onWait());   
     }
     IEnumerator onWait()
     {
        // After the skip pause the next message starts, and the skip button comes back unless i is
        // 5.
        yield return new WaitForSeconds(2.5f);
        StartCoroutine(postMessageRead());
        if(i != 5)
        {
            skip.SetActive(true);
        }
     }


     void Update()
     {
         if(fadeStart == true)
         {
             if(obj1 != null)
             {
                 // The fade runs 0.032 alpha per frame, not per second, so a full fade-in takes
                 // about 32 frames (1 / 0.032 = 31.25). fadeStart clears only when the incoming
                 // image reaches full alpha.
                 obj1.GetComponent<Image>().color = new Color(1, 1, 1, obj1.GetComponent<Image>().color.a - 0.032f);
             }
             if(obj2 != null)
             {
                 obj2.GetComponent<Image>().color = new Color(1, 1, 1, obj2.GetComponent<Image>().color.a + 0.032f);
                 if(obj2.GetComponent<Image>().color.a >= 1)
                 {
                     fadeStart = false;
                 }
             }
         }
     }

}
