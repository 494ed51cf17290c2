/*
 * Types each string in message into textComp, one character every letterPause seconds, and plays
 * one of two typing clips at a random pitch for each character when both clips are set and
 * SoundPlay is on. After a message is finished it waits two seconds, then starts the one at index
 * count; after the last message it deactivates its GameObject. Skip stops every coroutine and
 * shows one whole message at once, which also halts the sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class TypeWriterEffects : MonoBehaviour {

 public AudioSource efxSource;                   
public AudioSource[] DialoguesVoices; 
public AudioClip typeSound1;                    
public AudioClip typeSound2;                    
public bool SoundPlay = true;                   
public float lowPitchRange = .95f;              
public float highPitchRange = 1.05f; 


public string[] message;                        
public Text textComp;                           

private bool isWriting = true;                 
/// <summary>
/// Incremented before each message starts, so after message[0] begins it is 1 and indexes the next
/// message; with three messages it reaches 3 after the last one, and the object deactivates.
/// </summary>
private int count;

public float letterPause = 0.2f;               


// Use this for initialization
void Start () {
    
    CallTyprWriter(textComp, message[0]);
        
}

public void RandomizeSE(params AudioClip[] clips)
{
    // The integer Range excludes its maximum, so with two clips the index is 0 or 1.
    int randomIndex = Random.Range(0, clips.Length);
    float randomPitch = Random.Range(lowPitchRange, highPitchRange);
    efxSource.pitch = randomPitch;
    efxSource.PlayOneShot(clips[randomIndex]);
}

public void CallTyprWriter(Text WritablText, string Messagetext)
    {
        count++;
        StartCoroutine(TypeText(WritablText, Messagetext));
    }

IEnumerator TypeText(Text WritablText, string Messagetext){
    
    WritablText.text = string.Empty;
        
        if (isWriting)
        {
            foreach (char letter in Messagetext.ToCharArray())
            {
                WritablText.text += letter;
                if (typeSound1 && typeSound2 && SoundPlay)
                {
                    RandomizeSE(typeSound1, typeSound2);
                }
                yield return new WaitForSeconds(letterPause);
            }

        }
    StopCoroutine(TypeText(WritablText ,Messagetext));
    yield return new WaitForSeconds(2);
    if (count<message.Length)
    CallTyprWriter(textComp, message[count]);
    else
    gameObject.SetActive(false);
}

public void Skip(Text WritablText, string Messagetext)
    {
        if (isWriting)
        {
            StopAllCoroutines();
            WritablText.text = string.Empty;
            WritablText.text = Messagetext;
        }
    }

}
