using UnityEngine;

public class winsoundplayer : MonoBehaviour
{  public static winsoundplayer Instance;
    
    GameController gc;
    colorinformation ci;
    AudioSource AS;

    public AudioSource[] childas;
    /// <summary>
    /// The winning colour's track fades toward winvalue (full volume) and every other track fades
    /// toward losevalue, so the losing tracks stay faintly audible.
    /// </summary>
    float winvalue = 1;
    float losevalue = 0.2f;

    /// <summary>
    /// Instance is set in Awake so that other components can read it in their Start. This Start
    /// likewise reads GameController.Instance and colorinformation.Instance after their Awake
    /// calls.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }    
    void Start()
    {
        gc = GameController.Instance;
        ci = colorinformation.Instance;
        AS = this.GetComponent<AudioSource>(); 
    }
    void Update()
    {
        // Until the game starts, every child track is held at zero volume, so each one fades in
        // from silence once play begins.
        if (!gc.gameStarted)
        {
            foreach (AudioSource ad in childas)
            {
                ad.volume = 0;
            }
        }
        else
        {
            // childas needs at least four entries, in the order Red, Blue, Green, Yellow, which
            // matches SetClip1. Blank leaves every volume and play state as it was.
            switch (gc.winningcolor())
            {
                case Character.CharacterColor.Red:
                    targetvolume(childas[0], winvalue);
                    targetvolume(childas[1], losevalue);
                    targetvolume(childas[2], losevalue);
                    targetvolume(childas[3], losevalue);
                    break;
                case Character.CharacterColor.Blue:
                    targetvolume(childas[0], losevalue);
                    targetvolume(childas[1], winvalue);
                    targetvolume(childas[2], losevalue);
                    targetvolume(childas[3], losevalue);
                    break;
                case Character.CharacterColor.Green:
                    targetvolume(childas[0], losevalue);
                    targetvolume(childas[1], losevalue);
                    targetvolume(childas[2], winvalue);
                    targetvolume(childas[3], losevalue);
                    break;
                case Character.CharacterColor.Yellow:
                    targetvolume(childas[0], losevalue);
                    targetvolume(childas[1], losevalue);
                    targetvolume(childas[2], losevalue);
                    targetvolume(childas[3], winvalue);
                    break;
                case Character.CharacterColor.Blank:
                    break;
            }
        }
    }
    /// <summary>
    /// Each colour's clip1 goes onto its own child source. This should happen before play starts,
    /// because targetvolume plays whatever clip is assigned.
    /// </summary>
    public void SetClip1()
    {
        childas[0].clip = ci.characterInfoList[ci.redIndex].clip1;
        childas[1].clip = ci.characterInfoList[ci.blueIndex].clip1;
        childas[2].clip = ci.characterInfoList[ci.greenIndex].clip1;
        childas[3].clip = ci.characterInfoList[ci.yellowIndex].clip1;
    }
    public void playfinalsong()
    {
        // The winning colour's clip2 plays on this object's own AudioSource. On Blank, AS.clip
        // keeps any earlier value, and Play is skipped only if that value is null.
        switch (gc.winningcolor())
        {
            case Character.CharacterColor.Red:
                AS.clip = ci.characterInfoList[ci.redIndex].clip2;
                break;
            case Character.CharacterColor.Blue:
                AS.clip = ci.characterInfoList[ci.blueIndex].clip2;
                break;
            case Character.CharacterColor.Green:
                AS.clip = ci.characterInfoList[ci.greenIndex].clip2;
                break;
            case Character.CharacterColor.Yellow:
                AS.clip = ci.characterInfoList[ci.yellowIndex].clip2;
                break;
            case Character.CharacterColor.Blank:
                break;
        }
        if (AS.clip != null) AS.Play();
    }
    /// <summary>
    /// The volume moves toward vol at 0.3 per second whatever the frame rate. For example, going
    /// from 0 to 1 takes about 3.3 seconds.
    /// </summary>
    void targetvolume(AudioSource targetas, float vol)
    {
        if (targetas.volume > vol)
        {
            targetas.volume -= Time.deltaTime * 0.3f;
        }
        else if(targetas.volume < vol)
        {
            targetas.volume += Time.deltaTime * 0.3f;
        }
        // A source that has stopped is started again here, so a finished track restarts on the
        // next frame.
        if (!targetas.isPlaying) targetas.Play();
    }
}
