using UnityEngine;

/// <summary>
/// ローカライズ管理の基底
/// </summary>
abstract class LocManagerBase
{
    /// <summary>
    /// 初期化 データの読み込み
    /// </summary>
	internal abstract void Init();

    /// <summary>
    /// ゲーム名の取得
    /// </summary>
    /// <returns>ゲーム名</returns>
	internal abstract GameName GetGameName();

    /// <summary>
    /// テキストの取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <param name="locType">種類</param>
    /// <returns>テキスト</returns>
	internal abstract string GetText(int key, LocKey locType);

    /// <summary>
    /// サウンド名の取得
    /// </summary>
    /// <param name="key">キー</param>
    /// <returns>サウンド名</returns>
	internal abstract string GetSoundName(int key);


}
