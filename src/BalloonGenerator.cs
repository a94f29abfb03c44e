/*
 * Spawns balloons as children of this object while generation is on. _GenerateBalloons runs once
 * per frame, creating a balloon whenever its random countdown runs out and giving each a random
 * size, speed and colour. In sound mode it plays the clip on the attached AudioSource and ends
 * after the clip's length, whatever generate says. _isGeneratorWorking stays true while the
 * coroutine runs, so Update starts a new run only when generate is set and none is active.
 */
using UnityEngine;
using System.Collections;

public class BalloonGenerator : MonoBehaviour
{
    public float generationTimeMin = 0.1f;
    public float generationTimeMax = 0.5f;

    public float generationSizeMin = 15f;
    public float generationSizeMax = 30f;

    public float generationSpeedMin = 75f;
    public float generationSpeedMax = 99f;

    public Balloon balloonPrefab;
    
    public AudioClip sound;

    public bool generate;

    private bool _isGeneratorWorking;
    public bool isGeneratorWorking
    {
        get
        {
            return _isGeneratorWorking;
        }
    }

    private int balloonCount = 0;
    
    // Use this for initialization
	private void Start()
	{
        Utils.DestroyAllChilds(transform);
    }
    
    private IEnumerator _GenerateBalloons(bool stopOnSoundPlayed)
    {
        // Set before the first yield so Update cannot start a second run during the delay.
        _isGeneratorWorking = true;
        yield return new WaitForSeconds(0.1f);
        
        AudioSource audioSource = null;
        float endTime           = 0.0f;
        float currTime          = 0.0f;
        float genTime           = 0.0f;

        Balloon balloon         = null;
        try
        {
            // In sound mode the loop ignores generate; StopBalloonGeneration only ends runs
            // without sound.
            while(stopOnSoundPlayed || generate)
            {
                if (stopOnSoundPlayed)
                {
                    if (!audioSource)
                    {
                        audioSource = GetComponent<AudioSource>();
                        if (audioSource)
                        {
                            audioSource.clip    = sound;
                            audioSource.Play();
                            endTime = audioSource.clip.length;
                        }
                        else
                        {
                            // With no AudioSource, generation falls back to following the generate
                            // flag.
                            stopOnSoundPlayed   = false;
                        }
                    }
                    else
                    {
                        // Frame times add up until they reach the clip length; at 60 fps a 3
                        // second clip lasts about 180 frames.
                        currTime        += Time.deltaTime;
                        if (currTime >= endTime)
                        {
                            generate = false;
                            yield break;
                        }
                    }
                }
                
                // genTime starts at 0, so the first balloon appears on the first pass.
                if (genTime > 0)
                {
                    genTime -= Time.deltaTime;
                }
                else
                {
                    balloon  = Instantiate(balloonPrefab);
                    ++balloonCount;

                    balloon.size        = Random.Range(generationSizeMin, generationSizeMax);
                    balloon.speed       = Random.Range(generationSpeedMin, generationSpeedMax);
                    balloon.transform.parent        = transform;
                    balloon.transform.localPosition = new Vector3(0, 0, 0);

                    balloon.sprite.atlas = RootBalloonGenerator.balloonAtlas;

                    balloon.SetRandomBalloonColor();
                    balloon.moveAndDie  = true;
                    // With the defaults, the next balloon comes between 0.1 and 0.5 seconds later.
                    genTime = Random.Range(generationTimeMin, generationTimeMax);
                }
                
                // Waits one frame, which is why deltaTime drives both timers.
                yield return 0;
            }
        }
        finally
        {
            // Also runs after the yield break when the sound ends, so the flag is always cleared
            // when the loop stops.
            _isGeneratorWorking = false;
        }
    }

    public void StartBalloonGeneration()
    {
        // Sound mode is used only when a clip is assigned.
        StartBalloonGeneration(sound != null);
    }

    public void StartBalloonGeneration(bool stopOnSoundPlayed)
    {
        generate = true;
        StartCoroutine(_GenerateBalloons(stopOnSoundPlayed));
    }
    
    public void StopBalloonGeneration()
    {
        generate = false;
    }

    private void Update()
    {
    	// Because sound mode clears generate when it ends, generation does not restart by itself
    	// afterwards.
    	if (generate && !isGeneratorWorking)
        {
            StartBalloonGeneration();
        }
    }
}
