/*
 * Runs an x-ray effect. play loads the full-body model of the current animal under animalMarker,
 * hands it to SM2TextureLoader, puts this object's whole hierarchy on layer 11 and limits the main
 * camera to that layer, then starts the attached animation. Update waits for the animation to end,
 * then restores the camera mask, destroys the collider and the model, and detaches sidepanel.
 */
using UnityEngine;

public class XRayScript : MonoBehaviour
{
    int oldMask;
    bool done = true;
    GameObject animal;

    public AudioClip beamClip;

    void Start()
    {

        this.transform.FindChild("staticbg").renderer.enabled = false;
        // Stopped at start, so the animation runs only through play.
        this.animation.Stop();
        
    }

    void Update()
    {
        // done is cleared by play, so the cleanup runs once, on the first frame after it that the
        // animation is no longer playing.
        if (!done && !animation.isPlaying)
        {
            done = true;
            Camera.mainCamera.cullingMask = oldMask;
            Destroy(GetComponent<BoxCollider>());
            Destroy(animal);

            GameObject sidepanel = GameObject.Find("sidepanel");

            if (sidepanel != null)
            {
                sidepanel.transform.parent = null;
            }


        }
    }

    void playBeamSound()
    {
        // Plays beamClip once without cutting off other sounds on the same AudioSource.
        audio.PlayOneShot(beamClip);
    }


    public bool isPlaying()
    {
        return animation.isPlaying;
    }

    public void play()
    {
        Transform m = transform.FindChild("animalMarker");

        animal = Resources.Load("MiniGameFullBody/" + System.Enum.GetName(typeof(MiniGameAnimal),
             DataStore.GetInstance().AnimalType)) as GameObject;
              
        animal = Instantiate(animal) as GameObject;

        animal.transform.parent = m;
        animal.transform.localPosition = new Vector3(0, 0, 0);
        animal.transform.localScale = new Vector3(1, 1, 1);

        SM2TextureLoader loader = FindObjectOfType(typeof(SM2TextureLoader)) as SM2TextureLoader;
        loader.AddLoad(animal);

        // Collected after the model is parented, so the model's transforms are moved to layer 11
        // too.
        Transform[] tList = GetComponentsInChildren<Transform>();

        foreach (Transform t in tList)
        {
            t.gameObject.layer = 11;
        }

        // The mask is saved first so Update can restore it; 1 << 11 is 2048, a mask with only
        // layer 11, so the camera renders nothing but the x-ray.
        oldMask = Camera.mainCamera.cullingMask;
        Camera.mainCamera.cullingMask = 1 << 11;


        done = false;
        animation.Play();
    }
}
