/*
 * Plays a zone sound when the player enters the trigger, with a 2 second cooldown. On entry it
 * also sets the player's cgType to 26 while OnHG is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrialZone06Script : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip ZoneSound;
    public static float ZoneSoundfloat;

    void Start()
    {
        ZoneSoundfloat = 0;
    }

    
    void Update()
    {
        
    }

    public void OnZoneSound(){
        audioSource.clip = ZoneSound;
        audioSource.Play();
        StartCoroutine(ZoneSoundCooldown());
    }

    public void OnTriggerEnter2D(Collider2D coll)
    {
        // ZoneSoundfloat is static, so every instance shares one cooldown. ZoneSoundCooldown sets
        // it back to 0 two seconds after the sound starts.
        if (coll.CompareTag("Player") && ZoneSoundfloat == 0)
        {
            OnZoneSound();
            ZoneSoundfloat = 1;
        }if(coll.tag == "Player" && TrialPlayerScript.OnHG == 0){
            TrialPlayerScript.cgType = 26;
            
        }
    }

    IEnumerator ZoneSoundCooldown()
    {
        yield return new WaitForSeconds(2);
        ZoneSoundfloat = 0;
    }
}
