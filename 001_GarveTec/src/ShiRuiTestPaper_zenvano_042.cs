/*
 * Gives a test paper lab object two dot surfaces that take a colour from its chemical container's
 * pH. Awake builds the LabObjectChem record and registers it with the global Lab3D lists. Start
 * applies container settings and the saved transform, then runs one Update. Each Update caps the
 * liquid volume, maps pH to a colour, animates the top and bottom dot materials after intDates[0]
 * is set to 1, manages the rigidbody while held, and syncs link positions. OnTriggerStay adds a
 * substance to the container while a matching trigger touches it.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ShiRuiTestPaper_zenvano_042 : MonoBehaviour
{
  /// <summary>
  /// Shared record through which Lab3D, the link system and the chemistry container see this
  /// object; it is created in Awake, so every other method needs Awake to have run first.
  /// </summary>
  private LabObjectChem labObj;
  public GameObject gmeSurfaceTop;
  public GameObject gmeSurfaceBottom;
  public GameObject gmeTestPaper;
  private Material dotMaterialTop;
  private Material dotMaterialBottom;
  private float oldMouseX;
  private float oldMouseY;
  /// <summary>
  /// pH colour stops, one per integer pH from 0 to 15; Awake fills entries 0–8 with one colour and
  /// 9–15 with another, so interpolation changes the colour only between pH 8 and 9.
  /// </summary>
  private Color[] colPHS = new Color[16];
  /// <summary>
  /// Shrinking texture scale of the top dot; 0 means its animation is idle, and a positive value
  /// means it is running.
  /// </summary>
  private float baseScaleTop;
  private float baseScaleBottom;
  /// <summary>
  /// Alpha of the top dot, rising from 0 to 1 at one unit per second after each trigger.
  /// </summary>
  private float col_aTop;
  private float col_aBottom;
  private Color colorTop;
  private Color colorBottom;
  /// <summary>
  /// Set on the first trigger and never cleared, so the bottom dot keeps animating from then on.
  /// </summary>
  private bool isBottomEnabled;

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Awake()
  {
    this.colPHS[0] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[1] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[2] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[3] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[4] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[5] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[6] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[7] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[8] = new Color(0.9254902f, 0.5176471f, 0.5411765f);
    this.colPHS[9] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[10] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[11] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[12] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[13] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[14] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.colPHS[15] = new Color(0.4745098f, 0.5411765f, 0.8980392f);
    this.dotMaterialTop = this.gmeSurfaceTop.GetComponent<MeshRenderer>().material;
    this.dotMaterialBottom = this.gmeSurfaceBottom.GetComponent<MeshRenderer>().material;
    // The global counter is post-incremented, so showName below uses ObjNameNO - 1 to carry the
    // same number as the object name.
    this.gameObject.name = "实木锥形瓶" + Lab3D.ObjNameNO++;
    this.labObj = new LabObjectChem();
    this.labObj.gmeObj = this.gameObject;
    this.labObj.name = this.gameObject.name;
    this.labObj.showName = "量筒" + (Lab3D.ObjNameNO - 1);
    this.labObj.parentName = string.Empty;
    this.labObj.prefabName = "实木锥形瓶";
    this.labObj.position0 = this.transform.position;
    this.labObj.eulerAngles0 = this.transform.eulerAngles;
    this.labObj.scale0 = this.transform.localScale;
    this.labObj.isCastShadows = true;
    this.labObj.isRigidbody = false;
    this.labObj.isUseGravity = false;
    this.labObj.isKinematic = false;
    this.labObj.limitPXType = 2;
    this.labObj.limitPYType = 2;
    this.labObj.limitPZType = 2;
    // Keeps the object 0.005 inside the desktop bounds on x and z, while y uses the raw bounds.
    this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
    this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
    this.labObj.limitEXType = 1;
    this.labObj.limitEYType = 1;
    this.labObj.limitEZType = 0;
    this.labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
    this.labObj.limitVXType = 1;
    this.labObj.limitVYType = 1;
    this.labObj.limitVZType = 1;
    this.labObj.limitMinVelocity = Vector3.zero;
    Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
    linkToProperty.linkType = "点亮链接";
    linkToProperty.linkNameSW = "实木锥形瓶";
    linkToProperty.position = new Vector3(0.0f, 0.0f, 0.0f);
    linkToProperty.yRevType = 1;
    linkToProperty.rangeMin.y = 0.0f;
    this.labObj.linkToPropertys.Add(linkToProperty);
    Lab3D.AddTCBoxA(this.labObj, "实木锥形瓶");
    // intDates[0] is the trigger flag that Update reads: setting it to 1 starts the dot animation,
    // and Update resets it to 0.
    this.labObj.intDates.Add(0);
    this.labObj.settingDialogName = "AashtoTestSettingDialog";
    Lab3D.labObjs.Add(this.labObj);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Start()
  {
    // Start assumes labRongQi and chemContainer already exist on the record created in Awake.
    this.labObj.labRongQi.cutPlanePosition = Vector3.zero;
    this.labObj.labRongQi.maxHeightQD = 0.1f;
    this.labObj.chemContainer.fMaxV = 1E-06f;
    this.labObj.chemContainer.isAutoFanYing = true;
    this.labObj.chemContainer.fanYingSpeed = 1f;
    this.labObj.chemContainer.isHydrogenion = true;
    this.labObj.chemContainer.isDissolving = false;
    this.labObj.gmeObj.transform.position = this.labObj.position0;
    // Rotation is rebuilt from identity plus the stored Euler angles, so the result does not
    // depend on the prefab's rotation.
    this.labObj.gmeObj.transform.rotation = Quaternion.identity;
    this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
    this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
    if (this.labObj.isRigidbody)
    {
      this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
      this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
    }
    Lab3D.FixPosition(this.labObj);
    Lab3D.FixVelocity(this.labObj);
    this.UpdateLinkByPropertys();
    this.UpdateLinkToPropertys();
    // Runs one frame's logic immediately, so the materials, collider and links are in a valid
    // state before the first rendered frame.
    this.Update();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void LateUpdate()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void Update()
  {
    // Reset each frame, then made a trigger only if some current link has this link type, so the
    // collider turns solid again once that link is gone.
    this.gmeTestPaper.GetComponent<BoxCollider>().isTrigger = false;
    for (int i = 0; i < this.labObj.linkedTos.Count; ++i)
    {
      if (this.labObj.linkedTos[i].linkType == "点亮链接")
      {
        this.gmeTestPaper.GetComponent<BoxCollider>().isTrigger = true;
        break;
      }
    }
    // Caps the liquid at 0.05 by scaling every species' moles, mass and volume by one factor; a
    // total of 0.08 gives 0.625. The lists yp_mol, yp_zhiliang and yp_tiji must be at least as
    // long as yp.
    if (this.labObj.chemContainer.all_yeti_tiji > 0.05f)
    {
      float scale = 0.05f / this.labObj.chemContainer.all_yeti_tiji;
      for (int index = 0; index < this.labObj.chemContainer.yp.Count; ++index)
      {
        this.labObj.chemContainer.yp_mol[index] = this.labObj.chemContainer.yp_mol[index] * scale;
        this.labObj.chemContainer.yp_zhiliang[index] = this.labObj.chemContainer.yp_zhiliang[index] * scale;
        this.labObj.chemContainer.yp_tiji[index] = this.labObj.chemContainer.yp_tiji[index] * scale;
      }
    }
    float ph = this.labObj.chemContainer.GetPH();
    Color color = Color.black;
    // A pH outside the range clamps to the end stops. Inside it, ph 8.5 selects index 8 with
    // fraction 0.5 and gives the midpoint of colPHS[8] and colPHS[9].
    if (ph <= 0.0f)
    {
      color = this.colPHS[0];
    }
    else if (ph >= 15f)
    {
      color = this.colPHS[15];
    }
    else
    {
      for (int index = 0; index < 15; ++index)
      {
        if (ph >= index && ph < index + 1)
        {
          float fraction = ph - index;
          color = new Color(this.colPHS[index].r + fraction * (this.colPHS[index + 1].r - this.colPHS[index].r), this.colPHS[index].g + fraction * (this.colPHS[index + 1].g - this.colPHS[index].g), this.colPHS[index].b + fraction * (this.colPHS[index + 1].b - this.colPHS[index].b));
          break;
        }
      }
    }
    // The colour stays black only when no branch matched, for example with a NaN pH, where every
    // comparison is false.
    if (color == Color.black)
      Debug.Log("LOG_MESSAGE");
    if (this.labObj.intDates[0] == 1)
    {
      this.labObj.intDates[0] = 0;
      this.colorTop = color;
      this.col_aTop = 0.0f;
      // A new trigger restarts the fade-in, but the scale restarts at 1 only if the top animation
      // has finished.
      if (this.baseScaleTop == 0.0f)
      {
        this.baseScaleTop = 1f;
        this.col_aTop = 0.0f;
      }
      if (!this.isBottomEnabled)
      {
        this.isBottomEnabled = true;
        this.baseScaleBottom = 1f;
        this.colorBottom = color;
        this.col_aBottom = 0.0f;
      }
    }
    if (this.baseScaleTop > 0.0f)
    {
      // Exponential decay: each frame removes deltaTime times the current scale, so the scale
      // shrinks by about 63% per second and falls from 1 to the 0.25 floor in roughly 1.4 seconds.
      this.baseScaleTop -= this.baseScaleTop * Time.deltaTime;
      if (this.baseScaleTop < 0.25f)
        this.baseScaleTop = 0.25f;
      this.col_aTop += 1f * Time.deltaTime;
      if (this.col_aTop > 1f)
        this.col_aTop = 1f;
      float scaleXT = this.baseScaleTop;
      // Y is tiled eight times as densely as x. The offset -s/2 + 0.5 keeps the sampled region
      // centred on UV 0.5, so a scale of 0.5 gives offset 0.25 and samples 0.25 to 0.75.
      float scaleYT = this.baseScaleTop * 8f;
      this.dotMaterialTop.color = new Color(color.r * 0.9f, color.g * 0.9f, color.b * 0.9f, this.col_aTop);
      this.dotMaterialTop.SetTextureScale("TEXTURE_PROPERTY", new Vector2(scaleXT, scaleYT));
      this.dotMaterialTop.SetTextureOffset("TEXTURE_PROPERTY", new Vector2(-scaleXT / 2f + 0.5f, -scaleYT / 2f + 0.5f));
      // Reaching the 0.25 floor sets the scale to 0, which stops the top animation until the next
      // trigger.
      if (this.baseScaleTop == 0.25f)
        this.baseScaleTop = 0.0f;
    }
    if (this.isBottomEnabled)
    {
      this.baseScaleBottom -= this.baseScaleBottom * Time.deltaTime;
      // Unlike the top dot, the bottom dot stays at the 0.25 floor and keeps updating every frame.
      if (this.baseScaleBottom < 0.25f)
        this.baseScaleBottom = 0.25f;
      this.col_aBottom += 1f * Time.deltaTime;
      if (this.col_aBottom > 1f)
        this.col_aBottom = 1f;
      float scaleX = this.baseScaleBottom;
      float scaleYB = this.baseScaleBottom * 8f;
      // Moves the bottom colour toward the current pH colour by half the remaining difference per
      // second; a difference of 0.4 at deltaTime 0.02 moves it by 0.004.
      float subR = color.r - this.colorBottom.r;
      float subG = color.g - this.colorBottom.g;
      float subB = color.b - this.colorBottom.b;
      this.colorBottom = new Color(this.colorBottom.r + subR / 2f * Time.deltaTime, this.colorBottom.g + subG / 2f * Time.deltaTime, this.colorBottom.b + subB / 2f * Time.deltaTime);
      this.dotMaterialBottom.color = new Color(this.colorBottom.r * 0.9f, this.colorBottom.g * 0.9f, this.colorBottom.b * 0.9f, this.col_aBottom);
      this.dotMaterialBottom.SetTextureScale("TEXTURE_PROPERTY", new Vector2(scaleX, scaleYB));
      this.dotMaterialBottom.SetTextureOffset("TEXTURE_PROPERTY", new Vector2(-scaleX / 2f + 0.5f, -scaleYB / 2f + 0.5f));
    }
    // While the object is on the hand layer and mouseState is 1, physics is paused and velocity
    // zeroed. Otherwise the record's gravity and kinematic flags are restored and only vertical
    // velocity is kept.
    if (this.gameObject.layer == LayerMask.NameToLayer("ItemHand") && Lab3D.mouseState == 1)
    {
      if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
      {
        this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
        this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
        this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
        this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
      }
    }
    else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
    {
      this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
      this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
      this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
      this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
    }
    // Link properties are published before UpdateLinkTos reads them and again after the position
    // is fixed, so other objects see this frame's final position.
    this.UpdateLinkByPropertys();
    this.UpdateLinkToPropertys();
    Lab3D.UpdateLinkTos(this.labObj);
    this.UpdateTransFormForLink();
    Lab3D.FixPosition(this.labObj);
    Lab3D.FixVelocity(this.labObj);
    this.UpdateLinkByPropertys();
    this.UpdateLinkToPropertys();
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateLinkByPropertys()
  {
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateLinkToPropertys()
  {
    // Every link property this object offers follows its current world position, which overwrites
    // the zero offset set in Awake.
    foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
      linkToProperty.position = this.labObj.gmeObj.transform.position;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateTransFormForLink()
  {
    // Held objects are not pulled by links, so the hand can move them freely.
    if (this.gameObject.layer == LayerMask.NameToLayer("ItemHand") && Lab3D.mouseState == 1)
      return;
    foreach (Lab3D.LinkedTo current in this.labObj.linkedTos)
    {
      // Any link other than this type makes the body kinematic and snaps it to the linked object's
      // position plus the stored offset; with several such links, the last one wins.
      if (current.linkType != "禁止碰撞")
      {
        if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
          this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
        this.labObj.gmeObj.transform.position = current.linkByProperty.position + current.relativePosition;
      }
      else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("ItemHand") || this.labObj.linkedTos.Count == 1)
      {
        // For this link type only the z coordinate is aligned to the linked object, and only when
        // the object is on the hand layer or this is its only link.
        GameObject linkTo = Lab3D.FindLabObjectByGuid(current.guid).gmeObj;
        this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkTo.transform.position.z);
      }
    }
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  private void OnTriggerStay(Collider other)
  {
    // Reacts only to colliders with this name whose root is a chemistry lab object holding "3H+",
    // and only while this container already holds "OH-".
    if (other.name != "TRIGGER_OBJECT_NAME")
      return;
    LabObjectChem otherObj = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(other.gameObject, 1)) as LabObjectChem;
    if (otherObj == null)
      return;
    if (otherObj.chemContainer.GetYPIndex("3H+") == -1)
      return;
    if (this.labObj.chemContainer.GetYPIndex("OH-") == -1)
      return;
    // Adds 0.0001 of the substance per second of contact and stops once pH reaches 10.
    if (this.labObj.chemContainer.GetPH() < 10f)
      this.labObj.chemContainer.AddYP("SUBSTANCE_NAME", 0.0001f * Time.deltaTime);
    // Overwrites the top dot's colour with the bottom dot's, including its alpha.
    this.dotMaterialTop.color = this.dotMaterialBottom.color;
  }
}
