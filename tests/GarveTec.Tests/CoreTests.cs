/*
 * Tests for the lab-object core. Lab objects are built as plain records in Lab3D.labObjs, and
 * their link points are laid out by hand. Link updates and the camera's late placement pass then
 * move linked objects together, and limits fix positions and velocities. Whole labs are written to
 * a temporary file and read back through the class-name and Load path, with links rebuilt
 * afterwards. LabProgram blocks and program lines are fed in through its binary layout and run.
 * Each test starts from Lab3D.Init or Init1, because the lab state is static and shared between
 * tests.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Lab objects and their links (Lab3D), saving and loading a lab, and LabProgram.</summary>
public class CoreTests
{
    // A lab object set up the way the apparatus behaviours do it in Awake.
    static LabObject Make(LabObject labObj, string name, Vector3 position)
    {
        // The GameObject is created at the given position, and position0 records the same point.
        // Registering in Lab3D.labObjs is what lets the Find helpers and LatePass see the object,
        // and the order of that list is the order in which links are tried.
        GameObject gmeObj = new GameObject(name);
        gmeObj.transform.position = position;
        labObj.gmeObj = gmeObj;
        labObj.name = name;
        labObj.showName = name;
        labObj.type = "Assemble";
        labObj.position0 = position;
        labObj.labMenu = new LabMenu();
        Lab3D.labObjs.Add(labObj);
        return labObj;
    }

    static Lab3D.LinkByProperty LinkBy(LabObject labObj, string linkType, string linkNameSW, Vector3 offset, float range, int maxLinkCount)
    {
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = linkType;
        linkByProperty.linkNameSW = linkNameSW;
        // The slot position is absolute, taken from the object's position when the slot is made.
        // It does not follow the object by itself, which is why the tests move it by hand when the
        // owner moves.
        linkByProperty.position = labObj.gmeObj.transform.position + offset;
        // The acceptance box runs from -range to +range on every axis around the slot. For
        // example, with range 0.02, a point 0.01 off in x and y is inside it, and a point 0.25 off
        // in y is not.
        linkByProperty.rangeMin = new Vector3(-range, -range, -range);
        linkByProperty.rangeMax = new Vector3(range, range, range);
        linkByProperty.maxLinkCount = maxLinkCount;
        labObj.linkByPropertys.Add(linkByProperty);
        return linkByProperty;
    }

    static Lab3D.LinkToProperty LinkTo(LabObject labObj, string linkType, string linkNameSW)
    {
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = linkType;
        linkToProperty.linkNameSW = linkNameSW;
        // A link-to point sits exactly at the object's current position, with no offset. Tests
        // that move the object afterwards must move the point with it.
        linkToProperty.position = labObj.gmeObj.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        labObj.linkToPropertys.Add(linkToProperty);
        return linkToProperty;
    }

    // The camera's LateUpdate pass (CameraMain_S): flags cleared, then every object placed by its links.
    static void LatePass()
    {
        // All flags are cleared first so that every object can be placed again in this pass,
        // whatever its place in labObjs.
        foreach (LabObject l in Lab3D.labObjs) l.isUpdatedLinkTosPosition = false;
        foreach (LabObject l in Lab3D.labObjs) Lab3D.LateFixedPositionForLink(l);
    }

    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Vectors are compared within a distance of 1e-4 rather than exactly, so float rounding in
        // the link placement does not fail the test.
        Assert.True(Vector3.Distance(expected, actual) < 1e-4f, "expected " + expected + " got " + actual);
    }

    [Fact]
    public void TubeIntoRackAndStopperIntoTubeMoveTogetherThenUnlinkAndDelete()
    {
        using (var host = new TestHost())
        {
            // The rack slot is at (0, 0.05, 0) with range 0.02. The tube bottom at (0.01, 0.06, 0)
            // is 0.01 off on two axes, so it is taken. The tube mouth at (0.01, 0.16, 0) is 0.005
            // off the stopper on two axes, inside its 0.01 range.
            Lab3D.Init();
            LabObject rack = Make(new LabObject(), "ShiGuanJia1", Vector3.zero);
            Lab3D.LinkByProperty rackSlot = LinkBy(rack, "ShiGuan", "Kou1", new Vector3(0, 0.05f, 0), 0.02f, 1);
            // The stopper comes before the tube in labObjs; it still follows the tube in the same frame.
            LabObject stopper = Make(new LabObject(), "ShiGuanSai3", new Vector3(0.015f, 0.165f, 0));
            LinkTo(stopper, "xiangpiSai", "Assemble");
            LabObject tube = Make(new LabObject(), "ShiGuan2", new Vector3(0.01f, 0.06f, 0));
            Lab3D.LinkToProperty tubeBottom = LinkTo(tube, "ShiGuan", "Di");
            Lab3D.LinkByProperty tubeMouth = LinkBy(tube, "xiangpiSai", "ShiGuanKou", new Vector3(0, 0.1f, 0), 0.01f, 1);

            // The tube links first so that it already exists as a link target when the stopper
            // looks for the tube's mouth.
            Lab3D.UpdateLinkTos(tube);
            Lab3D.UpdateLinkTos(stopper);
            Assert.Equal(rack.guid, Lab3D.FindLinkedToByType(tube, "ShiGuan").guid);
            Assert.Equal(tube.guid, Lab3D.FindLinkedByByLinkNameSW(rack, "Kou1").linkByGuid);
            Assert.Equal(tube.guid, Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(stopper, "Assemble").guid);
            // Walking up from the tube's GameObject to its root finds the GameObject registered
            // for the tube, and the lookup returns the same object instance.
            Assert.Same(tube, Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(tube.gmeObj, 1)));

            LatePass();
            // The tube snaps onto the slot, and the stopper ends 0.1 above the tube, where the
            // mouth offset puts it.
            AssertNear(new Vector3(0, 0.05f, 0), tube.gmeObj.transform.position);
            AssertNear(new Vector3(0, 0.15f, 0), stopper.gmeObj.transform.position);

            // The rack is moved; its slot follows it (its UpdateLinkByPropertys), the rest follows by the links.
            rack.gmeObj.transform.position += new Vector3(1, 0, 0);
            rackSlot.position += new Vector3(1, 0, 0);
            LatePass();
            AssertNear(new Vector3(1, 0.05f, 0), tube.gmeObj.transform.position);
            AssertNear(new Vector3(1, 0.15f, 0), stopper.gmeObj.transform.position);

            // The tube is dragged up out of the slot: it lets go of the rack, the stopper stays in it.
            Lab3D.mouseState = 1;
            // These set up the mouse state and selection of a drag of the tube before the link
            // update runs.
            Lab3D.lastSelectedGmeObjName = tube.name;
            tube.gmeObj.transform.position = new Vector3(1, 0.3f, 0);
            // Both of the tube's points are moved with it. The bottom is now 0.25 above the slot,
            // outside the 0.02 range.
            tubeBottom.position = tube.gmeObj.transform.position;
            tubeMouth.position = tube.gmeObj.transform.position + new Vector3(0, 0.1f, 0);
            Lab3D.UpdateLinkTos(tube);
            LatePass();
            Assert.Empty(tube.linkedTos);
            Assert.Empty(rack.linkedBys);
            // The stopper is still linked to the tube, so it is placed at the new mouth, 0.3 +
            // 0.1.
            AssertNear(new Vector3(1, 0.4f, 0), stopper.gmeObj.transform.position);
            // Mouse state 0 is restored before the delete below.
            Lab3D.mouseState = 0;

            Lab3D.DeleteLabObject(tube.name);
            // The assertions that follow are only made after one frame has run since the delete.
            host.Frames(1);
            Assert.Null(Lab3D.FindLabObjectByName(tube.name));
            Assert.Empty(stopper.linkedTos);
            Assert.Null(GameObject.Find("ShiGuan2"));
            // Only the rack and the stopper remain.
            Assert.Equal(2, Lab3D.labObjs.Count);
        }
    }

    [Fact]
    public void LinksTakeOnlyMatchingEnabledPointsWithRoomInRange()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            LabObject rack = Make(new LabObject(), "Rack", Vector3.zero);
            LinkBy(rack, "ShiGuan", "Kou1", Vector3.zero, 0.02f, 1);
            // Both tubes are inside the 0.02 range. Tube1 is earlier in labObjs, so it takes the
            // one place the slot has.
            LabObject tube1 = Make(new LabObject(), "Tube1", new Vector3(0.01f, 0, 0));
            LinkTo(tube1, "ShiGuan", "Di");
            LabObject tube2 = Make(new LabObject(), "Tube2", new Vector3(-0.01f, 0, 0));
            LinkTo(tube2, "ShiGuan", "Di");
            LabObject far = Make(new LabObject(), "Tube3", new Vector3(0.5f, 0, 0));
            LinkTo(far, "ShiGuan", "Di");
            LabObject other = Make(new LabObject(), "Stopper", Vector3.zero);
            LinkTo(other, "xiangpiSai", "Assemble");

            foreach (LabObject o in Lab3D.labObjs.ToArray()) Lab3D.UpdateLinkTos(o);
            Assert.Single(tube1.linkedTos);
            Assert.Empty(tube2.linkedTos);     // the slot holds one (maxLinkCount)
            Assert.Empty(far.linkedTos);       // out of range
            Assert.Empty(other.linkedTos);     // another link type

            // Freed by RemoveLinkTos, the slot takes the next tube; a disabled point takes nothing.
            Lab3D.RemoveLinkTos(tube1, false);
            // Tube1 has just released the slot. Its point is disabled here, so on the next update
            // the slot is left for tube2.
            tube1.linkToPropertys[0].isEnable = false;
            Lab3D.UpdateLinkTos(tube1);
            Lab3D.UpdateLinkTos(tube2);
            Assert.Empty(tube1.linkedTos);
            Assert.Equal(rack.guid, tube2.linkedTos[0].guid);

            // A point checked by collider trigger waits until the tube has met the rack's trigger.
            Lab3D.RemoveLinkTos(tube2, false);
            tube2.linkToPropertys[0].isCheckByColliderTrigger = true;
            Lab3D.UpdateLinkTos(tube2);
            Assert.Empty(tube2.linkedTos);
            // The trigger is a child of the rack's GameObject, and this is how the point tells
            // that the collider it met belongs to the rack.
            GameObject trigger = new GameObject("Trigger");
            trigger.transform.SetParent(rack.gmeObj.transform);
            tube2.gmeLinkByColliders.Add(trigger);      // as the tube's OnTriggerEnter does
            Lab3D.UpdateLinkTos(tube2);
            Assert.Equal(rack.guid, tube2.linkedTos[0].guid);

            // Disabling the point it hangs on drops the link on the next update.
            Lab3D.FindLinkByPropertyBylinkNameSW(rack, "Kou").isEnable = false;
            // Looking up by "Kou" finds the slot named "Kou1", matching by the start of the name.
            Lab3D.UpdateLinkTos(tube2);
            Assert.Empty(tube2.linkedTos);
            Assert.Empty(rack.linkedBys);
        }
    }

    [Fact]
    public void PositionLimitsLeaveFreeHoldOrClampEachAxis()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            LabObject labObj = Make(new LabObject(), "Block", new Vector3(5, -1, 0.5f));
            labObj.gmeObj.AddComponent<Rigidbody>().velocity = new Vector3(1, -2, 3);
            // Type 0 leaves x free, type 2 keeps y inside its minimum and maximum, and type 1
            // holds z.
            labObj.limitPXType = 0;
            labObj.limitPYType = 2;
            labObj.limitPZType = 1;
            labObj.limitMinPosition = new Vector3(0, 0, 0.1f);
            labObj.limitMaxPosition = new Vector3(1, 1, 0.2f);
            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);
            // x keeps 5. y is raised from -1 to its minimum 0. z goes from 0.5 to 0.1.
            AssertNear(new Vector3(5, 0, 0.1f), labObj.gmeObj.transform.position);
            // Free x keeps its speed; y sits on its minimum and may not fall further; z is held.
            AssertNear(new Vector3(1, 0, 0), labObj.gmeObj.GetComponent<Rigidbody>().velocity);
        }
    }

    static void WriteLab(string path)
    {
        using (BinaryWriter bw = new BinaryWriter(new FileStream(path, FileMode.Create)))
        {
            // The layout is the scene, then ObjNameNO, then the object count, then one record per
            // object: the class name, followed by that object's own Save data. ReadLab reads these
            // in the same order.
            Lab3D.labScene.Save(bw);
            bw.Write(Lab3D.ObjNameNO);
            bw.Write(Lab3D.labObjs.Count);
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                bw.Write(labObj.ToString());
                labObj.Save(bw);
            }
        }
    }

    // Read back as RunChemLab_S does: each record's class, then its Load; the object's GameObject
    // is the one of that name (the prefab the program instantiates); then the links are rebuilt.
    static void ReadLab(string path)
    {
        using (BinaryReader br = new BinaryReader(new FileStream(path, FileMode.Open)))
        {
            Lab3D.labScene.Load(br);
            // The name counter is read here, in file order, but it is only assigned once all
            // records have loaded.
            int iObjNameNO = br.ReadInt32();
            int count = br.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string className = br.ReadString();
                // The class name chooses which type Load runs on. Any name other than the table or
                // curve gets a plain LabObject.
                LabObject labObj = className == "LabObjectTable" ? new LabObjectTable()
                    : className == "LabObjectCurve" ? new LabObjectCurve() : new LabObject();
                labObj.Load(br);
                // The saved record is joined to the GameObject that already carries that name in
                // the scene, which the test left in place.
                labObj.gmeObj = GameObject.Find(labObj.name);
                Lab3D.labObjs.Add(labObj);
            }
            Lab3D.ObjNameNO = iObjNameNO;
        }
        // Links are rebuilt only after every record is in labObjs, so a link can find an object
        // that was read after the one that needs it.
        Lab3D.RemoveAllLinkeds();
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            Lab3D.AddLinkTos(labObj);
            Lab3D.FixLinkTosPosition(labObj);
        }
    }

    [Fact]
    public void LabSavedToFileLoadsBackWithObjectsLinksTablesAndCurves()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            Lab3D.labScene.name = "Lab1";
            Lab3D.labScene.instruction = "";
            Lab3D.labScene.sType = "chem";
            Lab3D.labScene.desktopName = "ZhuoMian";
            Lab3D.labScene.desktopMin = new Vector3(-1, 0, -0.5f);
            Lab3D.labScene.desktopMax = new Vector3(1, 0, 0.5f);
            Lab3D.ObjNameNO = 7;
            LabObject rack = Make(new LabObject(), "Rack", new Vector3(0.2f, 0, 0));
            LinkBy(rack, "ShiGuan", "Kou1", new Vector3(0, 0.05f, 0), 0.02f, 1);
            LabObject tube = Make(new LabObject(), "Tube", new Vector3(0.21f, 0.06f, 0));
            LinkTo(tube, "ShiGuan", "Di");
            tube.intDates.Add(3);
            tube.strDates.Add("HCl");
            tube.vector3Dates.Add(new Vector3(1, 2, 3));
            // The tube is linked at save time. On load, FixLinkTosPosition puts it back on the
            // slot at (0.2, 0.05, 0), not at its made position of (0.21, 0.06, 0).
            Lab3D.UpdateLinkTos(tube);

            LabObjectTable table = (LabObjectTable)Make(new LabObjectTable(), "Table1", Vector3.zero);
            table.strType = Lab3D.ObjectTypes[7];
            LabObjectTable.Column column = new LabObjectTable.Column { strShowName = "T", strShowDW = "K", strBLName = "wendu" };
            column.recordDatas.Add(new LabObjectTable.Column.RecordData { fData = 293.5f, strFormat = "0.0", isOn = true });
            table.columns.Add(column);
            LabObjectCurve curve = (LabObjectCurve)Make(new LabObjectCurve(), "Curve1", Vector3.zero);
            curve.strX = "fTime";
            curve.strY = "wendu";
            curve.strShowWhere = "";
            LabObjectCurve.Curve c = new LabObjectCurve.Curve { strShowName = "T", strDataSourceType = "数表1D", strNameX = "fTime", strNameY = "wendu", strDrawType = "line", isShow = true };
            c.curveDatas.Add(new LabObjectCurve.Curve.CurveData { fTime = 1, fDataX = 1, fDataY = 294 });
            curve.curves.Add(c);

            // A unique temporary file name keeps test runs apart, and the file is deleted once it
            // has been read.
            string path = Path.Combine(Path.GetTempPath(), "core_lab_" + System.Guid.NewGuid() + ".chs");
            WriteLab(path);
            string tubeGuid = tube.guid;
            // The state is reset before reading, so the list of exactly four names shows that the
            // objects came from the file alone.
            Lab3D.Init1();
            Lab3D.labScene = new LabScene();
            ReadLab(path);
            File.Delete(path);

            Assert.Equal("Lab1", Lab3D.labScene.name);
            Assert.Equal(new Vector3(1, 0, 0.5f), Lab3D.labScene.desktopMax);
            Assert.Equal(7, Lab3D.ObjNameNO);
            Assert.Equal(new[] { "Rack", "Tube", "Table1", "Curve1" }, Lab3D.labObjs.Select(o => o.name).ToArray());
            LabObject tube1 = Lab3D.FindLabObjectByGuid(tubeGuid);
            Assert.Equal(new[] { 3 }, tube1.intDates.ToArray());
            Assert.Equal("HCl", tube1.strDates[0]);
            Assert.Equal(new Vector3(1, 2, 3), tube1.vector3Dates[0]);
            Assert.Equal(Lab3D.FindLabObjectByName("Rack").guid, Lab3D.FindLinkedToByType(tube1, "ShiGuan").guid);
            AssertNear(new Vector3(0.2f, 0.05f, 0), tube1.gmeObj.transform.position);
            LabObjectTable table1 = (LabObjectTable)Lab3D.FindLabObjectByShowName("Table1");
            Assert.Equal(Lab3D.ObjectTypes[7], table1.strType);
            Assert.Equal(293.5f, table1.columns[0].recordDatas[0].fData);
            // The lookup by name start finds "Curve1" from "Curve".
            LabObjectCurve curve1 = (LabObjectCurve)Lab3D.FindLabObjectByNameSW("Curve");
            Assert.Equal("wendu", curve1.curves[0].strNameY);
            Assert.Equal(294f, curve1.curves[0].curveDatas[0].fDataY);
        }
    }

    [Fact]
    public void AChemistryObjectLoadedOntoItsPrefabsObjectShowsTheSavedChemicalsInItsOwnContainer()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            ChemCommon.Init();
            // A saved beaker with water in it, as RunChemLab_S reads its record from the file.
            LabObjectChem record = new LabObjectChem { name = "ShaoBei1" };
            // The record's values, a small fMaxV and 2 mol of water, are what the copied beaker
            // must end up with.
            record.chemContainer.fMaxV = 0.0001f;
            record.chemContainer.AddYP("H2O_(l)", 2f);

            // The beaker its prefab made already holds gas; the record is copied onto it.
            LabObjectChem beaker = (LabObjectChem)Make(new LabObjectChem(), "ShaoBei1", Vector3.zero);
            beaker.chemContainer.AddYP("H2_(g)", 0.01f);
            // The copy replaces the beaker's contents: the hydrogen the prefab's beaker held is
            // gone afterwards, as the next assertion shows.
            beaker.Copy(record);
            LabRongQi.UpdateChemContainer(beaker.chemContainer, 0f);

            Assert.Equal(new[] { "H2O_(l)" }, beaker.chemContainer.yp.Select(y => y.symbol).ToArray());
            Assert.Equal(2f, beaker.chemContainer.yp_mol[0]);
            // The beaker's own vessel shows the water.
            Assert.True(beaker.labRongQi.liquidV > 0f);
            // The record's own vessel is never updated, so only the beaker's vessel shows liquid.
            Assert.Equal(0f, record.labRongQi.liquidV);
        }
    }

    // Writes blocks and their program lines in LabProgram.Save's layout and loads them.
    static void LoadProgram(string[][] blocks, string[][] lines)
    {
        MemoryStream ms = new MemoryStream();
        BinaryWriter bw = new BinaryWriter(ms);
        bw.Write(blocks.Length);
        foreach (string[] b in blocks)
        {
            // Each block is written as its name, "common", an empty string, its value twice, and
            // another empty string.
            bw.Write(b[0]); bw.Write("common"); bw.Write(""); bw.Write(b[1]); bw.Write(b[1]); bw.Write("");
        }
        bw.Write(lines.Length);
        foreach (string[] l in lines)
        {
            // Each entry of lines is one program, written as three integers, its line count and
            // its lines. runcx(0) runs the first program.
            bw.Write(1); bw.Write(0); bw.Write(0);
            bw.Write(l.Length);
            foreach (string s in l) bw.Write(s);
        }
        bw.Flush();
        ms.Position = 0;
        LabProgram.Load(new BinaryReader(ms));
    }

    static string Value(string name)
    {
        // NameToIndex turns a block name into its index in LabProgram.BLs, and strValue holds the
        // block's value as text.
        return LabProgram.BLs[LabProgram.NameToIndex(name)].strValue;
    }

    [Fact]
    public void LabProgramEvaluatesAssignmentsAndSkipsAFalseCondition()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            // "124278" and "124286" are the condition keyword and its end prefix as the
            // hidden-strings stand-in gives them.
            LoadProgram(new[] { new[] { "a", "2" }, new[] { "b", "0" }, new[] { "c", "0" } },
                new[] { new[] { "b=a*3+1", "124278(a>5)", "b=100", "124286124278", "c=b-a" } });
            // a = 2 gives b = 2*3+1 = 7. The condition a>5 is false, so b=100 is skipped up to the
            // end marker. Then c = 7-2 = 5. runcx returns 1 when the program runs through.
            Assert.Equal(1, LabProgram.runcx(0));
            Assert.Equal("7", Value("b"));
            Assert.Equal("5", Value("c"));

            // The save-then-load round trip must keep all three blocks and leave the program
            // runnable.
            MemoryStream saved = new MemoryStream();
            LabProgram.Save(new BinaryWriter(saved));
            saved.Position = 0;
            LabProgram.Load(new BinaryReader(saved));
            Assert.Equal(3, LabProgram.BLs.Count);
            Assert.Equal(1, LabProgram.runcx(0));
        }
    }

    [Fact]
    public void LabProgramStopsAtAnAssignmentToAnUnknownBlock()
    {
        using (var host = new TestHost())
        {
            LoadProgram(new[] { new[] { "a", "2" } }, new[] { new[] { "a=a+1", "zz=a", "a=0" } });
            // a=a+1 makes a equal 3. The line zz=a names no block, so runcx returns 0 and the line
            // a=0 never runs.
            Assert.Equal(0, LabProgram.runcx(0));
            Assert.Equal("3", Value("a"));       // the lines before the mistake ran, the rest did not
            // The log must hold the message key this test looks for.
            Assert.Contains("124482", host.Log);
        }
    }

    [Fact]
    public void TableLoadedOverItselfHoldsEachSavedValueOnce()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            LabObjectTable table = (LabObjectTable)Make(new LabObjectTable(), "Table1", Vector3.zero);
            table.strType = Lab3D.ObjectTypes[7];
            table.intDates.Add(2);
            table.floatDates.Add(0.5f);
            table.strDates.Add("wendu");
            table.boolDates.Add(true);
            table.vector3Dates.Add(Vector3.one);
            table.colorDates.Add(Color.red);
            MemoryStream stream = new MemoryStream();
            table.Save(new BinaryWriter(stream));
            stream.Position = 0;
            // The table is loaded back into the same instance that was saved. Each list holding
            // one value shows that Load replaces the lists rather than appending to them.
            table.Load(new BinaryReader(stream));

            Assert.Equal(new[] { 2 }, table.intDates.ToArray());
            Assert.Equal(new[] { 0.5f }, table.floatDates.ToArray());
            Assert.Equal(new[] { "wendu" }, table.strDates.ToArray());
            Assert.Equal(new[] { true }, table.boolDates.ToArray());
            Assert.Equal(new[] { Vector3.one }, table.vector3Dates.ToArray());
            Assert.Equal(new[] { Color.red }, table.colorDates.ToArray());
        }
    }

    [Fact]
    public void TableWithGridLinesSavedLoadedOrCopiedKeepsThemAndItsPlace()
    {
        using (var host = new TestHost())
        {
            Lab3D.Init();
            LabObjectTable table = (LabObjectTable)Make(new LabObjectTable(), "Table1", Vector3.zero);
            table.strType = Lab3D.ObjectTypes[7];
            table.isDrawLine = true;
            table.anchoredPosition = new Vector2(12f, -34f);
            MemoryStream stream = new MemoryStream();
            table.Save(new BinaryWriter(stream));
            stream.Position = 0;
            LabObjectTable loaded = new LabObjectTable();
            // A fresh table is loaded here, so both values below can only have come from the saved
            // stream.
            loaded.Load(new BinaryReader(stream));

            Assert.True(loaded.isDrawLine);
            Assert.Equal(new Vector2(12f, -34f), loaded.anchoredPosition);
            LabObjectTable copy = new LabObjectTable();
            // Copy is checked on its own, apart from the stream, for the grid-line flag.
            copy.Copy(table);
            Assert.True(copy.isDrawLine);
        }
    }
}
