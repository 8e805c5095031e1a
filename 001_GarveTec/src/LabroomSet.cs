/*
 * Configures the lab scene at start-up by enabling the sun light and an outside object, giving the
 * window object a new material, and assigning shaders and colors to the referenced materials.
 * Start also subscribes to a static quality-change event, and a change to level 2 switches one
 * material to a diffuse shader. On the first LateUpdate only, it hides one logo and may activate
 * another outside object.
 */
using UnityEngine;

public class LabroomSet : MonoBehaviour
{
	private void Awake()
	{
	}

	private void Start()
	{
		this.light_Sun.gameObject.SetActive(true);
		this.gmeOutSide.SetActive(true);
		this.gmeChuangZi.GetComponent<MeshRenderer>().material = this.matBoLi_ChuangZi1;
		this.matZhuoMian.shader = Shader.Find("Standard");
		this.matZhuoMian.SetColor("_Color", new Color(0.039215688f, 0.039215688f, 0.039215688f));
		this.matZhuoKuang.shader = Shader.Find("Standard");
		this.matChouTiMian.shader = Shader.Find("Standard");
		this.matChouTiMian_Side.shader = Shader.Find("Standard");
		this.matChouTiKuang.shader = Shader.Find("Standard");
		this.matChouTiKuang_Side.shader = Shader.Find("Standard");
		this.matQiang.shader = Shader.Find("Legacy Shaders/Specular");
		this.matQiang.SetColor("_Color", new Color(1f, 1f, 0.9764706f));
		this.matHeiBan.shader = Shader.Find("Standard");
		this.matHeiBan.SetColor("_Color", new Color(0f, 0f, 0f));
		this.matFloor.shader = Shader.Find("Legacy Shaders/Specular");
		// Because this subscription comes after the shader assignments above, a later level-2
		// event replaces the Standard shader set here.
		CameraMain_S.OnQualityChanged += this.HandleQualityChanged;
	}

	public void LateUpdate()
	{
		// The flag lets the body run only once, on the first frame's LateUpdate.
		if (!this.isFirstLateUpdate)
		{
			return;
		}
		this.isFirstLateUpdate = false;
		this.Logo_JALTAZO.SetActive(false);
		// IndexOf returns -1 when "Normal" is absent, so an object named "LabNormal" leaves the
		// outside object untouched.
		if (base.gameObject.name.IndexOf("Normal") == -1)
		{
			this.gmeLab_OutSide.SetActive(true);
		}
	}

	private void HandleQualityChanged(int qualityLevel)
	{
		// Other levels change nothing, so a Legacy Diffuse shader set earlier stays in place.
		if (qualityLevel != 2)
		{
			return;
		}
		this.matZhuoMian.shader = Shader.Find("Legacy Shaders/Diffuse");
		this.matZhuoMian.SetColor("_Color", new Color(0.039215688f, 0.039215688f, 0.039215688f));
	}

	public GameObject Logo_Front;

	public GameObject Logo_Text_Front;

	public GameObject Logo_Back;

	public GameObject Logo_Text_Back;

	public GameObject Logo_JALTAZO;

	public GameObject gmeLab_OutSide;

	public GameObject gmeReflectionProbe;

	public Light light_Sun;

	public Material matZhuoMian;

	public Material matZhuoKuang;

	public Material matChouTiMian;

	public Material matChouTiMian_Side;

	public Material matChouTiKuang;

	public Material matChouTiKuang_Side;

	public Material matQiang;

	public Material matFloor;

	public Material matBoLi_ChuangZi1;

	public Material matBoLi_ChuangZi2;

	public Material matHeiBan;

	public GameObject gmeChuangZi;

	public GameObject gmeOutSide;

	public GameObject gmeHeiBan;

	/// <summary>
	/// Starts true and is cleared on first use.
	/// </summary>
	private bool isFirstLateUpdate = true;
}
