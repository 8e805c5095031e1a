using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 파일 열기 대화상자.
/// </summary>
public class _FileDialog_S : MonoBehaviour
{
    /// <summary>
    /// 파일 열기 경로를 반환한다 (현재는 항상 빈 문자열).
    /// </summary>
    /// <param name="str1">Window caption.</param>
    /// <param name="str2">Open button 이름.</param>
    /// <param name="str3">Filter.</param>
    /// <returns>Path.</returns>
    public string OpenFileDialog(string str1, string str2, string str3)
    {
        // Callers always get an empty string, so any caller must treat an empty path as a
        // cancelled dialog rather than a real file.
        return string.Empty;
    }

    /// <summary>
    /// 파일 저장 경로를 반환한다 (현재는 항상 빈 문자열).
    /// </summary>
    /// <param name="str1">Window caption.</param>
    /// <param name="str2">Save button 이름.</param>
    /// <param name="str3">Filter.</param>
    /// <param name="str4">Default extension.</param>
    /// <returns>Path.</returns>
    public string SaveFileDialog(string str1, string str2, string str3, string str4)
    {
        // Same as opening: always empty, so callers should check for an empty path before writing
        // anything.
        return string.Empty;
    }

    public _FileDialog_S()
    {
    }
}
