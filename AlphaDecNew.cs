/*
 * Fades numbered sprites out or in wherever the tool's collider overlaps them, one alpha step per
 * frame. Start collects the objects named ObjectsNameInitial plus 1..numberOfObjects. Update walks
 * them and uses each tag as its state: "1" idle, "2" being worked and "100" finished. Crossing the
 * alpha threshold finishes an object, plays the completion effects and can message TargetObject.
 * Looping particles and sound run while an object is worked and stop on touch release or when the
 * tool leaves it.
 */
using UnityEngine;
using System.Collections;

public class AlphaDecNew : MonoBehaviour 
{

	public int numberOfObjects;
	public string ObjectsNameInitial="null";
	public GameObject toolObject;
	public GameObject toolRect;
	/// <summary>
	/// Alpha change per frame while overlapping, not scaled by deltaTime, so fade speed follows
	/// frame rate. With 0.01, a fully opaque sprite falls to the 0.01 threshold after about 99
	/// steps.
	/// </summary>
	public float alphaValue=0.01f;
	/// <summary>
	/// Threshold that ends the fade: at or below it when decreasing, at or above it when
	/// increasing.
	/// </summary>
	public float lastAlphaValue=0.01f;
	/// <summary>
	/// Index i holds the object named ObjectsNameInitial + (i+1). It is filled once in Start, and
	/// an entry is null when Find locates no active object of that name.
	/// </summary>
	private ArrayList objectsArray;
	public GameObject TargetObject;
	public string actionName;
	public GameObject particlesOnAlphaDec;
	public GameObject completionParticles;
	public GameObject soundOnAlphaDec;
	public GameObject completeionSound;
	public bool isAlphaDec;
	public bool isAlphaInc;
	/// <summary>
	/// When true, the fade-out completion message carries the finished object as its argument; the
	/// fade-in path always sends without one.
	/// </summary>
	public bool objSend;
	// Use this for initialization
	void Start () 
	{
		  objectsArray=new ArrayList();
		for(int i=1;i<=numberOfObjects;i++)
			{
				objectsArray.Add(GameObject.Find(ObjectsNameInitial+i));	
			}


		// Sorting order 22 draws these particle renderers above sprites with lower orders.
		if(completionParticles) completionParticles.GetComponent<Renderer>().sortingOrder=22;
		if(particlesOnAlphaDec) particlesOnAlphaDec.GetComponent<Renderer>().sortingOrder=22;
	}




	// Update is called once per frame
	void Update () 
	{
		//-----color decreasing-----//
		if(isAlphaDec)
		{
			for(int i=0;i<numberOfObjects;i++)
			{
				GameObject tempGM = (GameObject)objectsArray[i];
				if(tempGM.activeSelf==true)
				{
					// Only tags "1" and "2" qualify, so an object tagged "100" is skipped from
					// then on and objects with other tags are never faded.
					if(tempGM.GetComponent<Collider>().bounds.Intersects(toolRect.GetComponent<Collider>().bounds) && (tempGM.tag.Equals("1") || tempGM.tag.Equals("2")))
					{	
							// The threshold is checked before subtracting, so the step that
							// reaches lastAlphaValue is applied on one frame and completion fires
							// on the next.
							if(tempGM.GetComponent<tk2dSprite>().color.a<=lastAlphaValue)
							{
								//----complete----//
								tempGM.tag="100";
								if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
								if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
								
								if(completionParticles!=null)
								{
									completionParticles.transform.position=tempGM.transform.position;
									completionParticles.GetComponent<ParticleSystem>().Play();
								}
								if(completeionSound!=null)
								{
									completeionSound.GetComponent<AudioSource>().Play();
								}
								
								// Hiding the renderer leaves the object active, so it is still
								// visited each frame, but its "100" tag keeps it out of further
								// fading.
								tempGM.GetComponent<Renderer>().enabled=false;
								if(TargetObject)
								{
									// An empty actionName turns messaging off even when
									// TargetObject is set.
									if(!actionName.Equals(string.Empty))
									{
										if(objSend)
											TargetObject.SendMessage(actionName,tempGM);
										else
											TargetObject.SendMessage(actionName);
									}
								}
							}
							else
							{
								// Tag "2" marks the object as being worked, so the branch below
								// can return it to "1" and stop the effects when the tool moves
								// off.
								tempGM.tag="2";
								// RGB is reset to white on every step; only alpha is carried over
								// and changed.
								tempGM.GetComponent<tk2dSprite>().color=new Color(1,1,1,tempGM.GetComponent<tk2dSprite>().color.a-alphaValue);
								//----particle and sound-----//
								if(particlesOnAlphaDec!=null) if(!particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Play();
								if(soundOnAlphaDec!=null) if(!soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Play();
							}
					}
					else
					{
						// On touch release the effects stop, but the object's tag stays as it is
						// until the tool moves off while touching.
						if(GameManager.Instance.istouchUp)
						{
							if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
							if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
						}
						else
						{
							// This recheck matters only for tag "2"; an overlapping object with
							// any other tag also reaches this branch and is left untouched.
							if(!tempGM.GetComponent<Collider>().bounds.Intersects(toolRect.GetComponent<Collider>().bounds))
							{
								if(tempGM.tag.Equals("2"))
								{
									tempGM.tag="1";
									if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
									if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
									
								}
							}
						}
					}
				}
			}
			
		}
		//-----color increasing-----//
		if(isAlphaInc)
		{
			for(int i=0;i<numberOfObjects;i++)
			{
				GameObject tempGM = (GameObject)objectsArray[i];
				// Unlike the fade-out loop, inactive objects are not filtered out here.
				if(tempGM.GetComponent<Collider>().bounds.Intersects(toolRect.GetComponent<Collider>().bounds) && (tempGM.tag.Equals("1") || tempGM.tag.Equals("2")))
				{	
						if(tempGM.GetComponent<tk2dSprite>().color.a>=lastAlphaValue)
						{
							//----complete-----//
							tempGM.tag="100";
							if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
							if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
							if(completionParticles!=null)
							{
								// Completion particles play where they already are, not moved to
								// the object, and the object's renderer stays enabled.
								completionParticles.GetComponent<ParticleSystem>().Play();
							}
							if(completeionSound!=null)
							{
								completeionSound.GetComponent<AudioSource>().Play();
							}
							
							if(TargetObject){
								if(!actionName.Equals(string.Empty))
								{
									TargetObject.SendMessage(actionName);
								}
							}
						}
						else
						{
							tempGM.tag="2";
							tempGM.GetComponent<tk2dSprite>().color=new Color(1,1,1,tempGM.GetComponent<tk2dSprite>().color.a+alphaValue);
							//----particle and sound-----//
							if(particlesOnAlphaDec!=null) if(!particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Play();
							if(soundOnAlphaDec!=null) if(!soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Play();
						}
				}
				else
				{
					if(GameManager.Instance.istouchUp)
					{
						if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
						if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
					}
					else
					{
						if(!tempGM.GetComponent<Collider>().bounds.Intersects(toolRect.GetComponent<Collider>().bounds))
						{
							if(tempGM.tag.Equals("2"))
							{
								tempGM.tag="1";
								if(particlesOnAlphaDec!=null) if(particlesOnAlphaDec.GetComponent<ParticleSystem>().isPlaying) particlesOnAlphaDec.GetComponent<ParticleSystem>().Stop();
								if(soundOnAlphaDec!=null) if(soundOnAlphaDec.GetComponent<AudioSource>().isPlaying)soundOnAlphaDec.GetComponent<AudioSource>().Stop();
								
							}
						}
					}
				}
			}
		}
	}
}
