/*
 * Holds a plot object's display settings and a list of curves, each with a list of points, and
 * fills the copy, save and load steps that LabObject declares. SubSave and SubLoad share one
 * binary layout: the plot fields, then a curve count, then for each curve its fields, a point
 * count and its points. SubCopy builds new Curve and CurveData objects, so the copy and its source
 * share no lists or point objects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LabObjectCurve : LabObject
{
    /// <summary>
    /// from must be a LabObjectCurve: the as-cast gives null for any other type, and the first
    /// field read then throws NullReferenceException.
    /// </summary>
    public override void SubCopy(LabObject from)
    {
        LabObjectCurve labObjectCurve = from as LabObjectCurve;
        this.isAuto = labObjectCurve.isAuto;
        this.fTimeStep = labObjectCurve.fTimeStep;
        this.iRecordState = labObjectCurve.iRecordState;
        this.fWidth = labObjectCurve.fWidth;
        this.fHeight = labObjectCurve.fHeight;
        this.fCenterX = labObjectCurve.fCenterX;
        this.fCenterY = labObjectCurve.fCenterY;
        this.strX = labObjectCurve.strX;
        this.strY = labObjectCurve.strY;
        this.fScaleX = labObjectCurve.fScaleX;
        this.fScaleY = labObjectCurve.fScaleY;
        this.fScalePixelX = labObjectCurve.fScalePixelX;
        this.fScalePixelY = labObjectCurve.fScalePixelY;
        // Color and Vector2 are structs, so rebuilding them from their components stores the same
        // values that plain assignment would.
        this.colBG = new Color(labObjectCurve.colBG.r, labObjectCurve.colBG.g, labObjectCurve.colBG.b, labObjectCurve.colBG.a);
        this.colFront = new Color(labObjectCurve.colFront.r, labObjectCurve.colFront.g, labObjectCurve.colFront.b, labObjectCurve.colFront.a);
        this.isShowGrid = labObjectCurve.isShowGrid;
        this.isShowSubGrid = labObjectCurve.isShowSubGrid;
        this.strShowWhere = labObjectCurve.strShowWhere;
        this.anchoredPosition = new Vector2(labObjectCurve.anchoredPosition.x, labObjectCurve.anchoredPosition.y);
        // Clearing first makes the copy replace this object's curves rather than append to them.
        this.curves.Clear();
        int count = labObjectCurve.curves.Count;
        for (int i = 0; i < count; i++)
        {
            // Each source curve becomes a new Curve with its own point list, so later edits to
            // either object's points do not reach the other.
            LabObjectCurve.Curve item = new LabObjectCurve.Curve
            {
                strNameX = labObjectCurve.curves[i].strNameX,
                strNameY = labObjectCurve.curves[i].strNameY,
                strDataSourceType = labObjectCurve.curves[i].strDataSourceType,
                strShowName = labObjectCurve.curves[i].strShowName,
                strDrawType = labObjectCurve.curves[i].strDrawType,
                colFront = new Color(labObjectCurve.curves[i].colFront.r, labObjectCurve.curves[i].colFront.g, labObjectCurve.curves[i].colFront.b, labObjectCurve.curves[i].colFront.a),
                isShow = labObjectCurve.curves[i].isShow
            };
            item.curveDatas.Clear();
            for (int j = 0; j < labObjectCurve.curves[i].curveDatas.Count; j++)
            {
                LabObjectCurve.Curve.CurveData curveData = new LabObjectCurve.Curve.CurveData
                {
                    fTime = labObjectCurve.curves[i].curveDatas[j].fTime,
                    fDataX = labObjectCurve.curves[i].curveDatas[j].fDataX,
                    fDataY = labObjectCurve.curves[i].curveDatas[j].fDataY
                };
                item.curveDatas.Add(curveData);
            }
            this.curves.Add(item);
        }
    }

    /// <summary>
    /// The write order here is the file format. SubLoad reads the same fields in the same order, so
    /// a field added, removed or moved in one method must change in the other too. BinaryWriter
    /// stores a bool in one byte, an int or float in four, and a string with a length prefix.
    /// </summary>
    public override void SubSave(BinaryWriter bw)
    {
        bw.Write(this.isAuto);
        bw.Write(this.fTimeStep);
        bw.Write(this.iRecordState);
        bw.Write(this.fWidth);
        bw.Write(this.fHeight);
        bw.Write(this.fCenterX);
        bw.Write(this.fCenterY);
        bw.Write(this.strX);
        bw.Write(this.strY);
        bw.Write(this.fScaleX);
        bw.Write(this.fScaleY);
        bw.Write(this.fScalePixelX);
        bw.Write(this.fScalePixelY);
        // Colors are stored as four floats in r, g, b, a order.
        bw.Write(this.colBG.r);
        bw.Write(this.colBG.g);
        bw.Write(this.colBG.b);
        bw.Write(this.colBG.a);
        bw.Write(this.colFront.r);
        bw.Write(this.colFront.g);
        bw.Write(this.colFront.b);
        bw.Write(this.colFront.a);
        bw.Write(this.isShowGrid);
        bw.Write(this.isShowSubGrid);
        bw.Write(this.strShowWhere);
        bw.Write(this.anchoredPosition.x);
        bw.Write(this.anchoredPosition.y);
        // The count comes before the curves so SubLoad knows how many to read. For example, two
        // curves with 3 and 0 points write 2, then the first curve's fields, 3 and nine floats,
        // then the second curve's fields and 0.
        bw.Write(this.curves.Count);
        for (int i = 0; i < this.curves.Count; i++)
        {
            // Inside a curve the display name comes first. This differs from the order SubCopy
            // uses, but only SubSave and SubLoad need to match.
            bw.Write(this.curves[i].strShowName);
            bw.Write(this.curves[i].strDataSourceType);
            bw.Write(this.curves[i].strNameX);
            bw.Write(this.curves[i].strNameY);
            bw.Write(this.curves[i].strDrawType);
            bw.Write(this.curves[i].colFront.r);
            bw.Write(this.curves[i].colFront.g);
            bw.Write(this.curves[i].colFront.b);
            bw.Write(this.curves[i].colFront.a);
            bw.Write(this.curves[i].isShow);
            bw.Write(this.curves[i].curveDatas.Count);
            for (int j = 0; j < this.curves[i].curveDatas.Count; j++)
            {
                bw.Write(this.curves[i].curveDatas[j].fTime);
                bw.Write(this.curves[i].curveDatas[j].fDataX);
                bw.Write(this.curves[i].curveDatas[j].fDataY);
            }
        }
    }

    /// <summary>
    /// Reads the SubSave layout back. One value read with the wrong type or in the wrong place
    /// shifts every later read, and a stream that ends early makes BinaryReader throw
    /// EndOfStreamException.
    /// </summary>
    public override void SubLoad(BinaryReader br)
    {
        this.isAuto = br.ReadBoolean();
        this.fTimeStep = br.ReadSingle();
        this.iRecordState = br.ReadInt32();
        this.fWidth = br.ReadSingle();
        this.fHeight = br.ReadSingle();
        this.fCenterX = br.ReadSingle();
        this.fCenterY = br.ReadSingle();
        this.strX = br.ReadString();
        this.strY = br.ReadString();
        this.fScaleX = br.ReadSingle();
        this.fScaleY = br.ReadSingle();
        this.fScalePixelX = br.ReadSingle();
        this.fScalePixelY = br.ReadSingle();
        // C# evaluates arguments left to right, so the four reads fill r, g, b and a in the order
        // SubSave wrote them.
        this.colBG = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
        this.colFront = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
        this.isShowGrid = br.ReadBoolean();
        this.isShowSubGrid = br.ReadBoolean();
        this.strShowWhere = br.ReadString();
        float x = br.ReadSingle();
        float y = br.ReadSingle();
        this.anchoredPosition = new Vector2(x, y);
        int curveCount = br.ReadInt32();
        // Clearing first makes the load replace any curves already held instead of adding to them.
        this.curves.Clear();
        for (int i = 0; i < curveCount; i++)
        {
            LabObjectCurve.Curve curve = new LabObjectCurve.Curve();
            curve.strShowName = br.ReadString();
            curve.strDataSourceType = br.ReadString();
            curve.strNameX = br.ReadString();
            curve.strNameY = br.ReadString();
            curve.strDrawType = br.ReadString();
            curve.colFront = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
            curve.isShow = br.ReadBoolean();
            curve.curveDatas.Clear();
            // Each point takes three floats (twelve bytes), so pointCount 4 reads 48 bytes.
            int pointCount = br.ReadInt32();
            for (int j = 0; j < pointCount; j++)
            {
                LabObjectCurve.Curve.CurveData item = new LabObjectCurve.Curve.CurveData
                {
                    fTime = br.ReadSingle(),
                    fDataX = br.ReadSingle(),
                    fDataY = br.ReadSingle()
                };
                curve.curveDatas.Add(item);
            }
            this.curves.Add(curve);
        }
    }

    public bool isAuto;

    public float fTimeStep;

    public int iRecordState;

    public float fWidth;

    public float fHeight;

    public float fCenterX;

    public float fCenterY;

    public string strX;

    public string strY;

    public float fScaleX;

    public float fScaleY;

    public float fScalePixelX;

    public float fScalePixelY;

    public Color colBG;

    public Color colFront;

    public bool isShowGrid;

    public bool isShowSubGrid;

    public string strShowWhere;

    public Vector2 anchoredPosition;

    /// <summary>
    /// List order is the order curves are copied, saved and loaded. It starts empty, so SubCopy and
    /// SubLoad can add to it at once.
    /// </summary>
    public List<LabObjectCurve.Curve> curves = new List<LabObjectCurve.Curve>();

    /// <summary>
    /// One series in the plot: its names, source and draw strings, color, visibility flag and its
    /// points.
    /// </summary>
    public class Curve
    {
        public string strShowName;

        public string strDataSourceType;

        public string strNameX;

        public string strNameY;

        public string strDrawType;

        public Color colFront;

        public bool isShow;

        /// <summary>
        /// Created with each Curve, so SubCopy and SubLoad can add points without creating the list
        /// themselves.
        /// </summary>
        public List<LabObjectCurve.Curve.CurveData> curveDatas = new List<LabObjectCurve.Curve.CurveData>();

        /// <summary>
        /// One point, stored in SubSave as fTime, fDataX and fDataY in that order.
        /// </summary>
        public class CurveData
        {
            public float fTime;

            public float fDataX;

            public float fDataY;
        }
    }
}
