/*
 * Drags an object with the mouse, snaps it back to where it started on release, and raises
 * optional events at press, move and release. While dragging, touching the object named Feader
 * starts a one-time sequence chosen by tag. A Jug pours and removes the Mask, then slides
 * Feader_Cap aside; a feader_Cap moves to a fixed spot and triggers a particle burst. Touch state
 * is mirrored into GameManager's touchDown and istouchUp.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class Jug_Drag : MonoBehaviour
{


    /// <summary>
    /// Static, so it is shared by every instance: the last object pressed sets the return point
    /// that OnMouseUp uses.
    /// </summary>
    public static Vector2 setPosOnUP;

    private Vector3 screenPoint;
    private Vector3 offset;

    public event System.Action ActionDownEvent;
    public event System.Action ActionMoveEvent;
    public event System.Action ActionUpEvent;

    void OnMouseDown()
    {
        if (ActionDownEvent != null)
        {
            ActionDownEvent();
        }

        // Storing the gap between the object and the pointer keeps the grab point under the
        // cursor, so the object does not jump on the first drag.
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        Cursor.visible = false;

        setPosOnUP = gameObject.transform.position;

        GameManager.Instance.touchDown = true;
        GameManager.Instance.istouchUp = false;
    }

    void OnMouseDrag()
    {
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("Feader").GetComponent<BoxCollider>().bounds)
            && gameObject.tag.Equals("Jug"))
        {
            // Turning the collider off stops further mouse callbacks on this object, so the pour
            // starts only once.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(Start_JugAni());
        }

        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(GameObject.Find("Feader").GetComponent<BoxCollider>().bounds)
            && gameObject.tag.Equals("feader_Cap"))
        {
            // As for the jug, disabling the collider stops further drag callbacks, so this
            // coroutine starts only once.
            gameObject.GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(Set_FeaderCap());
        }
        // Runs after the overlap checks, so the object still follows the pointer in the frame its
        // sequence starts.
        transform.position = curPosition;

        if (ActionMoveEvent != null)
        {
            ActionMoveEvent();
        }

    }

    void OnMouseUp()
    {
        gameObject.transform.position = setPosOnUP;    
        Cursor.visible = true;
        GameManager.Instance.touchDown = false;
        GameManager.Instance.istouchUp = true;

        if (ActionUpEvent != null)
        {
            ActionUpEvent();
        }
    }

    IEnumerator Start_JugAni()
    {
        // The jug glides to the origin over one second, then plays its tk2d animation; half a
        // second later the pouring audio and the first child start.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        gameObject.GetComponent<tk2dSpriteAnimator>().Play();
        yield return new WaitForSeconds(0.5f);
        GameObject.Find("milk_pouring").GetComponent<AudioSource>().Play();
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // Mask is tweened to y 0 over 3 s but destroyed after 2.5 s, when the jug is also moved to
        // (100, 100).
        iTween.MoveTo(GameObject.Find("Mask"), iTween.Hash("y", 0, "time", 3, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(2.5f);
        transform.position = new Vector2(100, 100);
        Destroy(GameObject.Find("Mask"));
        iTween.MoveTo(GameObject.Find("Feader_Cap"), iTween.Hash("x", 1, "time", .5f, "easeType", iTween.EaseType.linear));
    }

    IEnumerator Set_FeaderCap()
    {
        // Moves to a fixed point over 0.5 s and then waits a full second, so the particles start
        // half a second after the cap arrives.
        iTween.MoveTo(gameObject, iTween.Hash("x",-1.83784f, "y",-1.238385f, "time", 0.5, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        GameObject.Find("Complection_par").GetComponent<ParticleSystem>().Play();
    }

}
