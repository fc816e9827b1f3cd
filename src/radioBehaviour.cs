/*
 * Starts the radio's sound and sprite animation when it is silent, then marks the two wards on the
 * parent's floor as satisfied.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
[RequireComponent (typeof (PackedSprite))]
public class radioBehaviour : MonoBehaviour
{
    bool flag = true;

    void Start(){}

    void Update(){}
    
    public void playMusic() 
    {
        // The check keeps repeated calls from restarting the track or marking the wards again.
        if(!audio.isPlaying)
        {
            audio.Play(); 
            gameObject.GetComponent<PackedSprite>().PlayAnim(0);
            int childFloor = transform.parent.GetComponentInChildren<wardScript>().floor;
            // Each floor maps to two consecutive ward indices starting at (floor-1)*2, so floor 3
            // gives wards 4 and 5.
            FindAnimalOnBedScript.showSatisfiedOnWard((childFloor-1) * 2);
            FindAnimalOnBedScript.showSatisfiedOnWard((childFloor-1) * 2 + 1);
        }
            
    }
    private void animateRadio() 
    {
        if(audio.isPlaying)
            gameObject.GetComponent<PackedSprite>().DoAnim(0);
    }
}
