/// <summary>
/// Sets up a scene with two reagent bottles and two matching sets of four test tubes, then keeps
/// two tubes' renderers at a fixed color. Start configures the shared Lab3D camera and scene
/// labels, then walks Lab3D.labObjs once. Each object it meets is matched against the inspector
/// GameObjects to bind the private LabObjectChem fields and fill their chemContainers. It also
/// disables the menu on the bottles and on test tube stands. Update depends on Start having bound
/// both PGZ tubes, and CXSY reinitialises Lab3D and reloads the scene.
/// </summary>
public class chm_chu_063_S : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject gmeShiJiPing_SR;
    public UnityEngine.GameObject gmeShiJiPing_FT;
    public UnityEngine.GameObject gmeShiGuanBC_1;
    public UnityEngine.GameObject gmeShiGuanPGZ_1;
    public UnityEngine.GameObject gmeShiGuanSHS_1;
    public UnityEngine.GameObject gmeShiGuanQYHN_1;
    public UnityEngine.GameObject gmeShiGuanBC_2;
    public UnityEngine.GameObject gmeShiGuanPGZ_2;
    public UnityEngine.GameObject gmeShiGuanSHS_2;
    public UnityEngine.GameObject gmeShiGuanQYHN_2;
    /// <summary>
    /// These are resolved in Start from Lab3D.labObjs by matching gmeObj against the public
    /// GameObject of the same suffix; Update reads only the two PGZ ones.
    /// </summary>
    private LabObjectChem labShiJiPing_SR;
    private LabObjectChem labShiJiPing_FT;
    private LabObjectChem labShiGuanBC_1;
    private LabObjectChem labShiGuanPGZ_1;
    private LabObjectChem labShiGuanSHS_1;
    private LabObjectChem labShiGuanQYHN_1;
    private LabObjectChem labShiGuanBC_2;
    private LabObjectChem labShiGuanPGZ_2;
    private LabObjectChem labShiGuanSHS_2;
    private LabObjectChem labShiGuanQYHN_2;
    /// <summary>
    /// These renderers are recolored each frame by Update while their matching PGZ tube holds no
    /// YP_2NaOH.
    /// </summary>
    public UnityEngine.MeshRenderer pgz_1;
    public UnityEngine.MeshRenderer pgz_2;
    public chm_chu_063_S() {
    }
    private void Start() {
        Lab3D.labScene.initCameraPosition1 = new UnityEngine.Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new UnityEngine.Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new UnityEngine.Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(UnityEngine.GameObject.Find("CAMERA").GetComponent<UnityEngine.Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_063_S";
        Lab3D.currentSceneTitleName = "不同指示剂在不同酸性溶液里的颜色";
        Lab3D.currentSceneNotesName = "音基础实验_初中化学_pH_playerPrefs.pdf";
        Lab3D.titleNamePY = "TitleNamePY";
        System.Collections.Generic.List<LabObject>.Enumerator enumerator = Lab3D.labObjs.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                LabObject current = enumerator.Current;
                // The nested else-if chain hands each object to at most one branch, so a single
                // object is never filled twice.
                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiJiPing_SR)) {
                    this.labShiJiPing_SR = (current as LabObjectChem);
                    // Both bottles get 4 g of solute plus 40 ml of water and have their menu
                    // disabled. The SR bottle holds YP_2NaOH and the FT bottle holds YP_NaCl.
                    this.labShiJiPing_SR.chemContainer.AddYP_By_g("YP_2NaOH", 4f);
                    this.labShiJiPing_SR.chemContainer.AddYP_By_ml("YP_SHUI", 40f);
                    this.labShiJiPing_SR.isMenuEnable = false;
                } else {
                    if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiJiPing_FT)) {
                        this.labShiJiPing_FT = (current as LabObjectChem);
                        this.labShiJiPing_FT.chemContainer.AddYP_By_g("YP_NaCl", 4f);
                        this.labShiJiPing_FT.chemContainer.AddYP_By_ml("YP_SHUI", 40f);
                        this.labShiJiPing_FT.isMenuEnable = false;
                    } else {
                        if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanSHS_1)) {
                            this.labShiGuanSHS_1 = (current as LabObjectChem);
                            // Each _1/_2 tube pair is filled identically, with a fixed AddYP
                            // amount of its reagent plus 10 ml of water, and isHydrogenion is set
                            // on every tube.
                            this.labShiGuanSHS_1.chemContainer.AddYP("YP_HC", 0.1f);
                            this.labShiGuanSHS_1.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                            this.labShiGuanSHS_1.chemContainer.isHydrogenion = true;
                        } else {
                            if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanQYHN_2)) {
                                this.labShiGuanQYHN_2 = (current as LabObjectChem);
                                this.labShiGuanQYHN_2.chemContainer.AddYP("YP_liquAm", 0.2f);
                                this.labShiGuanQYHN_2.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                                this.labShiGuanQYHN_2.chemContainer.isHydrogenion = true;
                            } else {
                                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanBC_1)) {
                                    this.labShiGuanBC_1 = (current as LabObjectChem);
                                    this.labShiGuanBC_1.chemContainer.AddYP("YP_IncanCB", 0.05f);
                                    this.labShiGuanBC_1.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                                    this.labShiGuanBC_1.chemContainer.isHydrogenion = true;
                                } else {
                                    if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanPGZ_2)) {
                                        this.labShiGuanPGZ_2 = (current as LabObjectChem);
                                        // PGZ tubes differ from the other tubes: they get 10 g of
                                        // YP_pgz and three very small AddYP amounts of related
                                        // species, but no added water.
                                        this.labShiGuanPGZ_2.chemContainer.AddYP_By_g("YP_pgz", 10f);
                                        this.labShiGuanPGZ_2.chemContainer.AddYP("YP_pgzfenzigen", 0.00121f);
                                        this.labShiGuanPGZ_2.chemContainer.AddYP("YP_pgzfenzi", 1.65E-05f);
                                        this.labShiGuanPGZ_2.chemContainer.AddYP("YP_pgzfenzize", 1.081E-09f);
                                        this.labShiGuanPGZ_2.chemContainer.isHydrogenion = true;
                                    } else {
                                        if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanSHS_2)) {
                                            this.labShiGuanSHS_2 = (current as LabObjectChem);
                                            this.labShiGuanSHS_2.chemContainer.AddYP("YP_HC", 0.1f);
                                            this.labShiGuanSHS_2.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                                            this.labShiGuanSHS_2.chemContainer.isHydrogenion = true;
                                        } else {
                                            if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanBC_2)) {
                                                this.labShiGuanBC_2 = (current as LabObjectChem);
                                                this.labShiGuanBC_2.chemContainer.AddYP("YP_IncanCB", 0.05f);
                                                this.labShiGuanBC_2.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                                                this.labShiGuanBC_2.chemContainer.isHydrogenion = true;
                                            } else {
                                                if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanPGZ_1)) {
                                                    this.labShiGuanPGZ_1 = (current as LabObjectChem);
                                                    this.labShiGuanPGZ_1.chemContainer.AddYP_By_g("YP_pgz", 10f);
                                                    this.labShiGuanPGZ_1.chemContainer.AddYP("YP_pgzfenzigen", 0.00121f);
                                                    this.labShiGuanPGZ_1.chemContainer.AddYP("YP_pgzfenzi", 1.65E-05f);
                                                    this.labShiGuanPGZ_1.chemContainer.AddYP("YP_pgzfenzize", 1.081E-09f);
                                                    this.labShiGuanPGZ_1.chemContainer.isHydrogenion = true;
                                                } else {
                                                    if (((UnityEngine.Object)current.gmeObj == (UnityEngine.Object)this.gmeShiGuanQYHN_1)) {
                                                        this.labShiGuanQYHN_1 = (current as LabObjectChem);
                                                        this.labShiGuanQYHN_1.chemContainer.AddYP("YP_liquAm", 0.2f);
                                                        this.labShiGuanQYHN_1.chemContainer.AddYP_By_ml("YP_SHUI", 10f);
                                                        this.labShiGuanQYHN_1.chemContainer.isHydrogenion = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // This check sits outside the else-if chain, so it runs for every object,
                // including ones matched above. Any object whose GameObject name starts with
                // "test_tube_stand_close_" loses its menu.
                if (((UnityEngine.Object)current.gmeObj).name.StartsWith("test_tube_stand_close_")) {
                    current.isMenuEnable = false;
                }
            }
        } finally {
            enumerator.Dispose();
        }
        // mouseState is cleared only after all containers are filled.
        Lab3D.mouseState = 0;
    }
    private void Update() {
        // GetYPIndex returning -1 means the container holds no YP_2NaOH. While that holds, the
        // color with alpha 0.44 is rewritten every frame. Once YP_2NaOH is present, this script
        // stops writing the color and leaves the renderer's current color in place.
        if ((this.labShiGuanPGZ_1.chemContainer.GetYPIndex("YP_2NaOH") == -1)) {
            this.pgz_1.material.color = new UnityEngine.Color(0.859f, 0.576f, 0.08f, 0.44f);
        }
        // This is the same check as for tube 1, applied to the second set, so each renderer
        // depends only on its own tube's contents.
        if ((this.labShiGuanPGZ_2.chemContainer.GetYPIndex("YP_2NaOH") == -1)) {
            this.pgz_2.material.color = new UnityEngine.Color(0.859f, 0.576f, 0.08f, 0.44f);
        }
    }
    public void CXSY() {
        // Lab3D.Init1 runs before the scene is reloaded by name, so Start fills every container
        // again from scratch.
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_chu_063_S");
    }
}
