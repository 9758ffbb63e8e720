/*
 * Polls a single shared MouryWWW loader and passes its errors or decoded results to static events.
 * isInputTypeByteArray picks which result getter is called and which event receives each item.
 * GetMouryBinaryData hands a file path or a byte buffer to the same loader for decoding, after the
 * same error check. On error the loader is disposed and cleared before the error event fires, so
 * later LoadResourcesUpdate calls return at once until the field is set again.
 */
using System;
using UnityEngine;

public static class MouryBase {

	public delegate void OnLoadResourcesFuncDgt(string str);
	public delegate void OnLoadResourcesStringFuncDgt(string str);
	public delegate void OnLoadResourcesByteArrayFuncDgt(byte[] data);
	public delegate void OnLoadResourcesErrorFuncDgt(string str);

	public static event OnLoadResourcesFuncDgt OnLoadResourcesFunc = null;
	public static event OnLoadResourcesByteArrayFuncDgt OnLoadResourcesByteArrayFunc;
	public static event OnLoadResourcesStringFuncDgt OnLoadResourcesStringFunc;
	public static event OnLoadResourcesErrorFuncDgt OnLoadResourcesErrorFunc;

	/// <summary>
	/// Shared by every method here; null means no load is active.
	/// </summary>
	static MouryWWW aMouryWWW = null;
	/// <summary>
	/// True routes results through GetResultBytes and OnLoadResourcesByteArrayFunc; false routes
	/// them through GetResultString and OnLoadResourcesStringFunc.
	/// </summary>
	static bool      isInputTypeByteArray = false;

	public static void LoadResourcesUpdate() {
		if(aMouryWWW == null) {
			return;
		}

		// An error counts only when the string is non-null and non-empty.
		if(aMouryWWW.error != null && 0 < aMouryWWW.error.Length)
		{
			// The message is copied before Dispose, and the handler runs only after the loader has
			// been released and the field cleared.
			String errorString = aMouryWWW.error;
			aMouryWWW.Dispose();
			aMouryWWW = null;

			if(OnLoadResourcesErrorFunc != null){
				OnLoadResourcesErrorFunc(errorString);  // エラー
			}

			return;
		}

		// Delivers every ready result in one call and stops only when the getter returns null;
		// results that arrive while no handler is attached are dropped.
		while(true) {
			if(isInputTypeByteArray) {
				byte[] data = aMouryWWW.GetResultBytes();
				if(data == null){
					break;
				}

				if(OnLoadResourcesByteArrayFunc != null){
					OnLoadResourcesByteArrayFunc(data);  // 解析完了(byte[])
				}
			}
			else {
				String str = aMouryWWW.GetResultString();
				if(str == null){
					break;
				}

				if(OnLoadResourcesStringFunc != null){
					OnLoadResourcesStringFunc(str);  // 解析完了(String)
				}
			}
		}
	}

	// MouryByte解読開始
	public static void GetMouryBinaryData(string srcfile) {
		if(aMouryWWW.error != null && 0 < aMouryWWW.error.Length) {
			String errorString = aMouryWWW.error;
			aMouryWWW.Dispose();
			aMouryWWW = null;

			if(OnLoadResourcesErrorFunc != null){
				OnLoadResourcesErrorFunc(errorString);  // エラー
			}

			return;
		}

		aMouryWWW.DecodeString(srcfile);
	}
	public static void GetMouryBinaryData(byte[] srcbuffer) {
		if(aMouryWWW.error != null && 0 < aMouryWWW.error.Length) {
			String errorString = aMouryWWW.error;
			aMouryWWW.Dispose();
			aMouryWWW = null;

			if(OnLoadResourcesErrorFunc != null){
				OnLoadResourcesErrorFunc(errorString);  // エラー
			}

			return;
		}

		aMouryWWW.DecodeBytes(srcbuffer);
	}

	/// <summary>
	/// Also works when no load is active: it disposes only an existing loader, and the field ends
	/// null either way.
	/// </summary>
	public static void LoadResourcesCancel() {
		if(aMouryWWW != null) {
			aMouryWWW.Dispose();
		}
		aMouryWWW = null;
	}
}
