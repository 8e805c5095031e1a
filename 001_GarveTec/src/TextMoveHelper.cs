/*
 * Finds where a character or fragment of a UI Text is drawn, by laying the string out with a
 * TextGenerator and averaging the corners of each character's quad.
 */
using UnityEngine.UI;
using UnityEngine;

public static class TextMoveHelper
{
    
    public static Vector3 GetPosAtText(Canvas canvas, Text text, string strFragment, int pos)
    {
        int curIndex = text.text.IndexOf(strFragment);
        Vector3 posRes;
        if (curIndex > -1)
        {
            // charIndex is one-based: for H2O and fragment 2O, curIndex is 1, so the calls use 2
            // and 3, the quads of the fragment's first and last characters, and their midpoint is
            // returned.
            Vector3 posStart = GetPosAtText(canvas, text, curIndex + 1, pos);
            Vector3 posEnd = GetPosAtText(canvas, text, curIndex + strFragment.Length, pos);
            posRes = (posStart + posEnd) * 0.5f;
        }
        else
        {
            // A fragment that is not found passes -1, which falls into the zero case.
            posRes = GetPosAtText(canvas, text, curIndex, pos);
        }
        return posRes;
    }

    public static Vector3 GetPosAtText(Canvas canvas, Text text, int charIndex, int pos)
    {
        string str = text.text;
        Vector3 posRes = Vector3.zero;
        if (charIndex > str.Length)
        {
            posRes = Vector3.zero;
        }
        else
        {
            if (charIndex > 0)
            {
                TextGenerator textGen = new TextGenerator(str.Length);
                Vector2 extents = text.gameObject.GetComponent<RectTransform>().rect.size;
                textGen.Populate(str, text.GetGenerationSettings(extents));

                int curLine = str.Substring(0, charIndex).Split('\n').Length - 1;
                int curWord = str.Substring(0, charIndex).Split(' ').Length - 1;
                // Four vertices per character, so character n (one-based) starts at vertex 4n-4.
                int vertIndex = charIndex * 4 - 4;

                if (vertIndex >= textGen.vertexCount)
                {
                    return Vector3.zero;
                }


                UIVertex vert = textGen.verts[vertIndex];
                posRes = vert.position + textGen.verts[vertIndex + 1].position + textGen.verts[vertIndex + 2].position + textGen.verts[vertIndex + 3].position;
                posRes = posRes / 4;
            }
            else
            {
                posRes = Vector3.zero;
            }
        }
        // Scaled by the canvas factor; zero results stay zero.
        posRes = posRes / canvas.scaleFactor;
        return posRes;
    }
}
