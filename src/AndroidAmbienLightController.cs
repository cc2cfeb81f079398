/// <summary>
/// Sets the scene's ambient light at Start to an opaque grey whose three channels all equal
/// GammaCorrection.
/// </summary>
[System.Serializable]
public class AndroidAmbienLightController : UnityEngine.MonoBehaviour
{
	public float GammaCorrection;

	public virtual void Start()
	{
		UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(GammaCorrection, GammaCorrection, GammaCorrection, 1);
	}

	public void Main()
	{
	}
}
