/*
 * Runs the chemistry simulation for every chemistry lab object and reads and writes the whole lab
 * as a binary file, with all shared state held in the static Lab3D class. LateUpdate runs at most
 * once every 0.1 s. When Lab3D.iPlayStation is 1, each container goes through ChemKernel.Run and
 * LabRongQi.UpdateChemContainer. A free object inside a parent first takes the parent's species,
 * reacts, and then hands its iType 0 species and reaction entries back. Play, Pause and Stop only
 * set iPlayStation. LoadFromFile calls ClearAll, reads fields in exactly the order
 * SaveToFileKernel writes them, recreates objects from prefabs and then rebuilds their links.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using System;
using UnityEngine.UI;
using System.Runtime.InteropServices;
using System.IO;

public class RunChemLab_S : MonoBehaviour
{
    /// <summary>
    /// Chemistry objects whose name starts with this prefix are passed over by the play-mode loop
    /// in LateUpdate, so their containers neither react nor update there.
    /// </summary>
    private const string strSkipNamePrefix = "SkipNamePrefix";
    /// <summary>
    /// WutaiA to WutaiF are the parent species states a free child does not take while
    /// isInParentLiquid is false.
    /// </summary>
    private const string strWutaiA = "WutaiA";
    private const string strWutaiB = "WutaiB";
    private const string strWutaiC = "WutaiC";
    private const string strWutaiD = "WutaiD";
    private const string strWutaiE = "WutaiE";
    private const string strWutaiF = "WutaiF";
    /// <summary>
    /// The one parent species state a free child does not take while isInParentLiquid is true; in
    /// that case the six lettered states are taken.
    /// </summary>
    private const string strWutaiInLiquid = "WutaiInLiquid";
    /// <summary>
    /// Names of helper scene objects that ClearAll looks up and destroys while it walks the object
    /// list.
    /// </summary>
    private const string strTempObjectA = "ChemLabTempObjectA";
    private const string strTempObjectB = "ChemLabTempObjectB";
    private const string strTempObjectC = "ChemLabTempObjectC";
    private const string strPlayerMissing = "Camera_Main not found";
    private const string strTCBoxMissing = "TCBoxA object not found";

    private bool isFirstUpdate;
    /// <summary>
    /// Holds the path of the last successful load; ClearAll empties it, and a cancelled dialog sets
    /// it to empty as well.
    /// </summary>
    private string strCurrentFileName;
    /// <summary>
    /// Actual seconds between two throttled steps, for example 0.13 when the previous step ran at
    /// 2.00 s and this one at 2.13 s; it is passed to the kernel and to every container update.
    /// </summary>
    private float fStepTime;
    /// <summary>
    /// Time of the previous throttled step; it starts at 0, so the first step runs once Time.time
    /// reaches 0.1.
    /// </summary>
    private float fLastTime;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Both shared tables are initialised in Awake so they are ready before Start and before
        // the first LateUpdate uses them.
        ChemCommon.Init();
        H2O_Pa_T.Init();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Every chemistry container is flagged for an automatic reaction refresh at startup, the
        // same flag that Play sets.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj as LabObjectChem == null)
                continue;
            (labObj as LabObjectChem).chemContainer.isAutoFanYingNeedUpdate = true;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Throttles the simulation to at most one step per 0.1 s, whatever the frame rate.
        if (Time.time - fLastTime < 0.1f)
            return;
        fStepTime = Time.time - fLastTime;
        fLastTime = Time.time;
        // Only while iPlayStation is 1 (the value Play sets) do containers react; any other value
        // runs only the container update, in the else branch.
        if (Lab3D.iPlayStation == 1)
        {
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                LabObjectChem labChild = labObj as LabObjectChem;
                if (labChild == null)
                    continue;
                if (labChild.name.StartsWith(strSkipNamePrefix))
                    continue;
                LabObjectChem labParent = null;
                // A free object with no parent goes through FreeObjGsaDX before reacting; one with
                // a parent first draws species from that parent.
                if (labChild.isFreeObject)
                {
                    if (labChild.chemContainer.parentLabObj == null)
                    {
                        LabRongQi.FreeObjGsaDX(labChild.chemContainer);
                    }
                    else
                    {
                        labParent = labChild.chemContainer.parentLabObj;
                        // Each parent species that is not excluded by its state is moved into the
                        // child: the child gets it by SendYPBySymbol if it has no such symbol, or
                        // gets the parent's amounts copied, unless the child's entry has iType 1.
                        // The parent's amounts are then zeroed in every one of these cases, even
                        // when the child's entry is iType 1 and receives nothing.
                        for (int i = 0; i < labParent.chemContainer.yp.Count; i++)
                        {
                            string wutai = labParent.chemContainer.yp[i].wutai;
                            if (!labChild.chemContainer.isInParentLiquid)
                            {
                                if (wutai == strWutaiA || wutai == strWutaiB || wutai == strWutaiC ||
                                    wutai == strWutaiD || wutai == strWutaiE || wutai == strWutaiF)
                                    continue;
                            }
                            else if (wutai == strWutaiInLiquid)
                            {
                                continue;
                            }
                            int index = labChild.chemContainer.GetYPIndex(labParent.chemContainer.yp[i].symbol);
                            if (index == -1)
                            {
                                // A species new to the child is sent across with the amount
                                // argument 1e+08f and false.
                                LabRongQi.SendYPBySymbol(labParent.chemContainer.yp[i].symbol, labParent.chemContainer, labChild.chemContainer, 1e+08f, false);
                            }
                            else if (labChild.chemContainer.iType[index] != 1)
                            {
                                labChild.chemContainer.yp_mol[index] = labParent.chemContainer.yp_mol[i];
                                labChild.chemContainer.smoke_mol[index] = labParent.chemContainer.smoke_mol[i];
                            }
                            labParent.chemContainer.yp_mol[i] = 0f;
                            labParent.chemContainer.smoke_mol[i] = 0f;
                        }
                    }
                }
                // The reaction step runs on the child only after the transfer, so the child reacts
                // with what it has just taken from the parent.
                ChemKernel.Run(labChild.chemContainer, fStepTime);
                if (labChild.isFreeObject)
                {
                    if (labParent == null)
                    {
                        // With no parent, every iType 0 species left in the child after reacting
                        // is zeroed; species of other types keep their amounts.
                        for (int i = 0; i < labChild.chemContainer.yp.Count; i++)
                        {
                            if (labChild.chemContainer.iType[i] != 0)
                                continue;
                            labChild.chemContainer.yp_mol[i] = 0f;
                            labChild.chemContainer.smoke_mol[i] = 0f;
                        }
                    }
                    else
                    {
                        // With a parent, each iType 0 species is returned to the parent. A symbol
                        // the parent lacks is appended, and its amounts are written at the new
                        // last index, so yp_mol and smoke_mol must already have room there. A
                        // symbol the parent already has is added to its amounts, for example 0.2
                        // plus 0.05 gives 0.25 mol.
                        for (int i = 0; i < labChild.chemContainer.yp.Count; i++)
                        {
                            if (labChild.chemContainer.iType[i] != 0)
                                continue;
                            int index = labParent.chemContainer.GetYPIndex(labChild.chemContainer.yp[i].symbol);
                            if (index == -1)
                            {
                                labParent.chemContainer.yp.Add(labChild.chemContainer.yp[i]);
                                labParent.chemContainer.yp_mol[labParent.chemContainer.yp.Count - 1] = labChild.chemContainer.yp_mol[i];
                                labParent.chemContainer.smoke_mol[labParent.chemContainer.yp.Count - 1] = labChild.chemContainer.smoke_mol[i];
                            }
                            else
                            {
                                labParent.chemContainer.yp_mol[index] += labChild.chemContainer.yp_mol[i];
                                labParent.chemContainer.smoke_mol[index] += labChild.chemContainer.smoke_mol[i];
                            }
                        }
                        // The returned species are zeroed in the child only after the copy loop,
                        // so nothing is counted in both containers.
                        for (int i = 0; i < labChild.chemContainer.yp.Count; i++)
                        {
                            if (labChild.chemContainer.iType[i] != 0)
                                continue;
                            labChild.chemContainer.yp_mol[i] = 0f;
                            labChild.chemContainer.smoke_mol[i] = 0f;
                        }
                        // Reaction entries are merged by name: an entry the parent lacks is added
                        // as a fresh ChemFCS copy rather than as the same instance, while for an
                        // existing one only fLastMol is overwritten with the child's value.
                        for (int i = 0; i < labChild.chemContainer.fcs.Count; i++)
                        {
                            int index = labParent.chemContainer.GetFCSIndex(labChild.chemContainer.fcs[i].name);
                            if (index == -1)
                            {
                                ChemFCS fcsCopy = new ChemFCS();
                                fcsCopy.Copy(labChild.chemContainer.fcs[i]);
                                labParent.chemContainer.fcs.Add(fcsCopy);
                            }
                            else
                            {
                                labParent.chemContainer.fcs[index].fLastMol = labChild.chemContainer.fcs[i].fLastMol;
                            }
                        }
                        // The parent is updated right after the merge, and the child is updated
                        // below whether or not it has a parent.
                        LabRongQi.UpdateChemContainer(labParent.chemContainer, fStepTime);
                    }
                }
                LabRongQi.UpdateChemContainer(labChild.chemContainer, fStepTime);
                // Smoke in the child decays linearly by 0.0001 times the frame delta and is
                // clamped at zero; with a deltaTime of 0.02 each entry loses 0.000002. This uses
                // Time.deltaTime and not the throttled fStepTime.
                for (int i = 0; i < labChild.chemContainer.yp.Count; i++)
                {
                    if (labChild.chemContainer.smoke_mol[i] > 0f)
                    {
                        labChild.chemContainer.smoke_mol[i] -= 0.0001f * Time.deltaTime;
                        if (labChild.chemContainer.smoke_mol[i] < 0f)
                        {
                            labChild.chemContainer.smoke_mol[i] = 0f;
                        }
                    }
                }
            }
        }
        else
        {
            // When not playing, containers are still updated each step, but no reaction and no
            // transfer between parent and child take place.
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                LabObjectChem labChild = labObj as LabObjectChem;
                if (null == labChild)
                    continue;
                LabRongQi.UpdateChemContainer(labChild.chemContainer, fStepTime);
            }
        }
        // When iEditStation is 1, the logic tubes are refreshed and then gas is sent through them,
        // whatever the play state.
        if (Lab3D.iEditStation == 1)
        {
            ChemKernel.UpdateLogicDaoGuans();
            ChemKernel.SendQTByLogicDaoGuan(fStepTime);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Runs only while isFirstUpdate is true; it clears the flag, sets playing, and updates
        // every container with a zero time step.
        if (isFirstUpdate)
        {
            isFirstUpdate = false;
            Lab3D.iPlayStation = 1;
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                LabObjectChem labc = labObj as LabObjectChem;
                if (labc == null)
                    continue;
                LabRongQi.UpdateChemContainer(labc.chemContainer, 0f);
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Play()
    {
        // Unlike Pause, Play always sets the value 1 and flags every container for a reaction
        // refresh.
        Lab3D.iPlayStation = 1;
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            LabObjectChem labc = labObj as LabObjectChem;
            if (labc == null)
                continue;
            labc.chemContainer.isAutoFanYingNeedUpdate = true;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Pause()
    {
        // Toggles between 1 and 2 only; from any other value, such as 0 after Stop, it does
        // nothing.
        if (Lab3D.iPlayStation == 1)
        {
            Lab3D.iPlayStation = 2;
        }
        else if (Lab3D.iPlayStation == 2)
        {
            Lab3D.iPlayStation = 1;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Stop()
    {
        Lab3D.iPlayStation = 0;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ClearAll(int type = 0)
    {
        // Clearing the file name means a later save cannot use the path of the lab that was
        // cleared.
        strCurrentFileName = string.Empty;
        GameObject gmeRunLabChemA = GameObject.Find("RunChemLab_A");
        // This object is detached from its parent before the lab objects are destroyed.
        gmeRunLabChemA.transform.SetParent(null);
        ChemCommon.chemDiscoveryNotes.Init();

        LabObjectChem loc = null;
        // The temporary objects are looked up and destroyed once per list entry; when the list is
        // empty this loop body never runs, so they are not destroyed.
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            DestroyImmediate(GameObject.Find(strTempObjectA));
            DestroyImmediate(GameObject.Find(strTempObjectB));
            DestroyImmediate(GameObject.Find(strTempObjectC));
            // ToString serves as the class tag here, the same text that SaveToFileKernel writes
            // and LoadFromFile compares.
            if (Lab3D.labObjs[i].ToString() == "LabObjectChem")
            {
                loc = (LabObjectChem)Lab3D.labObjs[i];
                DestroyImmediate(loc.gmeLiuShui);
            }
            if (Lab3D.labObjs[i].gmeObj != null)
            {
                DestroyImmediate(Lab3D.labObjs[i].gmeObj);
            }
        }
        // The shared lists and the name counter are reset only after all scene objects are
        // destroyed, because the loop reads labObjs.
        Lab3D.labObjs.Clear();
        Lab3D.tranCtrls.Clear();
        Lab3D.psWorlds.Clear();
        Lab3D.ObjNameNO = 0;

        // Type 0 recreates the camera box; LoadFromFile passes 1 because its file supplies the
        // PlayerA object itself.
        if (type == 0)
        {
            GameObject gmeTCBoxA = null;
            if (Lab3D.labScene.isTCBoxA)
            {
                if (Lab3D.FindLabObjectByNameSW("PlayerA") == null)
                {
                    // The box prefab is created only if the scene asks for it and no object named
                    // PlayerA is found; in every other case gmeTCBoxA stays null and the error
                    // below is logged.
                    gmeTCBoxA = (GameObject)Instantiate(Resources.Load("Prefabs/Prefab_CreateObject"), new Vector3(0, -0.0004f, 0), Quaternion.identity);
                }
            }
            GameObject gmePlayer = GameObject.Find("Camera_Main");
            if (gmePlayer == null)
            {
                Debug.LogError(strPlayerMissing);
            }
            else if (gmeTCBoxA == null)
            {
                Debug.LogError(strTCBoxMissing);
            }
            else
            {
                gmePlayer.GetComponent<CameraMain_S>().gmeTCBoxA = gmeTCBoxA;
            }
        }
        Lab3D.UpdatePlayerAndPlayerControl();

        GameObject PlaneBlackboard_Input = GameObject.Find("PlaneBlackboard_Input");
        if (PlaneBlackboard_Input != null)
        {
            PlaneBlackboard_Input.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void LoadFromFile(string fileName = null)
    {
        GameObject gmeTCBoxA = null;
        GameObject gmeObj = null;
        string strTempFileName = string.Empty;
        // isLoading stays true for the whole load and is reset in the finally block, so it also
        // clears when the method returns early or throws.
        Lab3D.isLoading = true;
        Lab3D.mouseX = -3e+06f;
        Lab3D.mouseY = -3e+06f;
        OpenFileName ofnChild = new OpenFileName();
        // GetOpenFileName reads structSize to learn the layout, so it must be the marshalled size
        // of the structure.
        ofnChild.structSize = Marshal.SizeOf(ofnChild);
        ofnChild.filter = "化学实验室(*.chs)\0*.chs";
        // The dialog writes the chosen path into this 1024-character buffer, and maxFile tells it
        // how large the buffer is.
        ofnChild.file = new string(new char[1024]);
        ofnChild.maxFile = ofnChild.file.Length;
        ofnChild.fileTitle = new string(new char[256]);
        ofnChild.maxFileTitle = ofnChild.fileTitle.Length;
        ofnChild.initialDir = Application.dataPath;
        ofnChild.title = "打开文件";
        ofnChild.defExt = "chs";
        // OFN_EXPLORER | OFN_FILEMUSTEXIST | OFN_PATHMUSTEXIST | OFN_ALLOWMULTISELECT | OFN_NOCHANGEDIR
        ofnChild.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        // A name given by the caller (the file panel) stands in for the dialog's.
        if (fileName != null)
        {
            strTempFileName = fileName;
        }
        else if (WinDll.GetOpenFileName(ofnChild))
        {
            strTempFileName = ofnChild.file;
        }
        // An empty name, from a cancelled dialog or passed by the caller, loads nothing and leaves
        // the scene untouched.
        if (strTempFileName != string.Empty)
        {
            ClearAll(1);
            FileStream fs = new FileStream(strTempFileName, FileMode.Open);
            BinaryReader br = new BinaryReader(fs);
            try
            {
            // The type tag and version are read to advance the stream but not checked.
            string fileType = br.ReadString();
            int iVersion = br.ReadInt32();
            ChemCommon.chemDiscoveryNotes.Load(br);

            Lab3D.currentSceneName = br.ReadString();
            Lab3D.currentSceneTitleName = br.ReadString();
            Lab3D.currentSceneNotesName = br.ReadString();
            Lab3D.currentSceneType = br.ReadString();

            Lab3D.standardAP = br.ReadSingle();
            Lab3D.standardT = br.ReadSingle();
            Lab3D.standardV = br.ReadSingle();
            Lab3D.standardR = br.ReadSingle();

            Lab3D.environmentT = br.ReadSingle();
            Lab3D.environmentQiTi = br.ReadString();

            Lab3D.strNumberRule = br.ReadString();

            Lab3D.iPlayStation = br.ReadInt32();
            Lab3D.iEditStation = br.ReadInt32();

            // The scene block sits between the two groups of scalars, so Save and Load of labScene
            // must stay in step with the reads around them.
            Lab3D.labScene.Load(br);

            // standardR and environmentQiTi appear a second time in the file; the values read here
            // replace those read above.
            Lab3D.standardR = br.ReadSingle();
            Lab3D.environmentQiTi = br.ReadString();

            int iObjNameNO = br.ReadInt32();
            int iObjectNumber = br.ReadInt32();
            int iObjectIndex = 0;
            string strObjectClassName;
            for (; iObjectIndex < iObjectNumber; iObjectIndex++)
            {
                // Each record starts with its class-name tag; a tag other than the two handled is
                // followed by no read, so the next record would be misread.
                strObjectClassName = br.ReadString();

                if (strObjectClassName == "LabObject")
                {
                    LabObject labc = new LabObject();
                    labc.Load(br);

                    if (labc.prefabName != string.Empty)
                    {
                        // For prefab objects the loaded state is copied onto the last entry of
                        // Lab3D.labObjs rather than labc being added; labc itself is added only
                        // when no prefab is named.
                        gmeObj = Instantiate(Resources.Load(labc.prefabName), labc.position0, Quaternion.identity) as GameObject;
                        gmeObj.transform.Rotate(labc.eulerAngles0);
                        gmeObj.transform.localScale = labc.scale0;
                        Lab3D.labObjs[Lab3D.labObjs.Count - 1].Copy(labc);
                        gmeObj.name = labc.name;
                        // The object whose name starts with PlayerA becomes the camera's box
                        // below; if none is loaded, the error is logged instead.
                        if (gmeObj.name.StartsWith("PlayerA"))
                        {
                            gmeTCBoxA = gmeObj;
                        }
                    }
                    else
                    {
                        Lab3D.labObjs.Add(labc);
                    }
                }
                else if (strObjectClassName == "LabObjectChem")
                {
                    LabObjectChem labcChild = new LabObjectChem();
                    labcChild.Load(br);
                    // isChanged is set on every loaded chemistry object before it is copied into
                    // the list.
                    labcChild.isChanged = true;

                    if (labcChild.prefabName != string.Empty)
                    {
                        gmeObj = Instantiate(Resources.Load(labcChild.prefabName), labcChild.position0, Quaternion.identity) as GameObject;
                        // A prefab that fails to load ends the method here. The reader is closed
                        // and isLoading is reset, but the file name is not recorded.
                        if (gmeObj == null)
                            return;
                        gmeObj.transform.Rotate(labcChild.eulerAngles0);
                        gmeObj.transform.localScale = labcChild.scale0;
                        if (labcChild.textString != string.Empty)
                        {
                            // When a texture name is stored, it is loaded from the Texture folder
                            // and put on the prefab's liu_shui child.
                            gmeObj.transform.Find("liu_shui").GetComponent<MeshRenderer>().material.mainTexture = Resources.Load("Texture/" + labcChild.textString) as Texture;
                        }
                        Lab3D.labObjs[Lab3D.labObjs.Count - 1].Copy(labcChild);
                        gmeObj.name = labcChild.name;
                    }
                    else
                    {
                        Lab3D.labObjs.Add(labcChild);
                    }
                }
            }
            br.Close();
            fs.Close();
            // The name counter is restored only after all objects exist, so any count reached
            // during instantiation is replaced by the saved one.
            Lab3D.ObjNameNO = iObjNameNO;

            GameObject gmePlayer = GameObject.Find("Camera_Main");
            if (gmePlayer == null)
            {
                Debug.LogError(strPlayerMissing);
            }
            else if (gmeTCBoxA == null)
            {
                Debug.LogError(strTCBoxMissing);
            }
            else
            {
                gmePlayer.GetComponent<CameraMain_S>().gmeTCBoxA = gmeTCBoxA;
            }

            GameObject PlaneBlackboard_Discovery = GameObject.Find("PlaneBlackboard_Input");
            if (PlaneBlackboard_Discovery != null)
            {
                PlaneBlackboard_Discovery.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();
            }
            Lab3D.UpdatePlayerAndPlayerControl();

            // Links are rebuilt only once every object is loaded, so an object can link to one
            // that appears later in the file.
            Lab3D.RemoveAllLinkeds();
            for (iObjectIndex = 0; iObjectIndex < Lab3D.labObjs.Count; iObjectIndex++)
            {
                Lab3D.AddLinkTos(Lab3D.labObjs[iObjectIndex]);
                Lab3D.FixLinkTosPosition(Lab3D.labObjs[iObjectIndex]);
            }
            }
            finally
            {
                br.Close();
                fs.Close();
                Lab3D.isLoading = false;
            }
        }
        Lab3D.isLoading = false;
        // The path is recorded only when the load runs to the end; after a cancelled dialog it is
        // empty.
        strCurrentFileName = strTempFileName;
    }
    /// <summary>
    /// Loads the named lab file, picked in the file panel, as LoadFromFile does with the name its
    /// open-file dialog gives.
    /// </summary>
    public void LoadFromFileKernel(string fileName)
    {
        LoadFromFile(fileName);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveAsToFile()
    {
        // Both save commands only show a warning box and write nothing; SaveToFileKernel is the
        // method that writes the file.
        Lab3D.ShowMessageBox("警告", "化学实验室保存功能关闭", 0, null);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToFile()
    {
        Lab3D.ShowMessageBox("警告", "化学实验室保存功能关闭", 0, null);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SaveToFileKernel(string fileName)
    {
        // An empty name writes nothing; FileMode.Create replaces any file that already exists at
        // that path.
        if (fileName != string.Empty)
        {
            FileStream fileStream = new FileStream(fileName, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(fileStream);
            // The header string and version are written first, and LoadFromFile reads them back
            // without checking them.
            writer.Write("C/");
            int iVersion = 1;
            writer.Write(iVersion);

            ChemCommon.chemDiscoveryNotes.Save(writer);

            // From here on, every write must match the read order in LoadFromFile, because the
            // file has no field names; BinaryWriter.Write on a string writes a length prefix,
            // which ReadString expects.
            writer.Write(Lab3D.currentSceneName);
            writer.Write(Lab3D.currentSceneTitleName);
            writer.Write(Lab3D.currentSceneNotesName);
            writer.Write(Lab3D.currentSceneType);

            writer.Write(Lab3D.standardAP);
            writer.Write(Lab3D.standardT);
            writer.Write(Lab3D.standardV);
            writer.Write(Lab3D.standardR);

            writer.Write(Lab3D.environmentT);
            writer.Write(Lab3D.environmentQiTi);

            writer.Write(Lab3D.strNumberRule);

            writer.Write(Lab3D.iPlayStation);
            writer.Write(Lab3D.iEditStation);

            Lab3D.labScene.Save(writer);

            // These two values are written a second time, after the scene block, where
            // LoadFromFile reads them again.
            writer.Write(Lab3D.standardR);
            writer.Write(Lab3D.environmentQiTi);

            writer.Write(Lab3D.ObjNameNO);

            writer.Write(Lab3D.labObjs.Count);
            for (int i = 0; i < Lab3D.labObjs.Count; i++)
            {
                // The ToString result is the class tag that LoadFromFile checks before it calls
                // Load on the new object.
                writer.Write(Lab3D.labObjs[i].ToString());
                Lab3D.labObjs[i].Save(writer);
            }

            writer.Flush();
            writer.Close();
            fileStream.Close();
        }
    }
}
