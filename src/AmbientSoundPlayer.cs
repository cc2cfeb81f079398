/// <summary>
/// Starts one randomly chosen ambient clip looping at Start and schedules a single PlayRandomClip
/// call.
/// </summary>
[System.Serializable]
public class AmbientSoundPlayer : UnityEngine.MonoBehaviour
{
	public UnityEngine.AudioClip[] loopingAudioClips;
	public UnityEngine.AudioClip[] randomAudioClips;
	public UnityEngine.AudioSource loopingAudioSource;
	public UnityEngine.AudioSource randomAudioSource;

	public virtual void Start()
	{
		loopingAudioSource.clip = loopingAudioClips[UnityEngine.Random.Range(0, loopingAudioClips.Length)];
		loopingAudioSource.loop = true;
		loopingAudioSource.Play();

		// Random.Range with integers excludes the upper bound, so the delay is 4, 5, 6 or 7
		// seconds.
		Invoke("PlayRandomClip", UnityEngine.Random.Range(4, 8));
	}

	public virtual void PlayRandomClip()
	{
		randomAudioSource.clip = randomAudioClips[UnityEngine.Random.Range(0, randomAudioClips.Length)];
		randomAudioSource.Play();
	}

	public void Main()
	{
	}
}
