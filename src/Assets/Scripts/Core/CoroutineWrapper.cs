/*
 * Steps an inner coroutine on Unity's behalf and reports through one callback how it ended: a
 * plain finish, an explicit CoroutineResult yielded by the inner routine, or an exception message.
 * Every other yielded value is passed back out, so Unity still waits on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CoroutineWrapper<T> {
    public delegate void CoroutineFinProc(CoroutineResult resultParam);

    public class CoroutineResult
    {
        public T result;
        public string strErrMsg;
    }

    public static IEnumerator wrapperCoroutine(IEnumerator dataReadCrt, CoroutineFinProc finishDelegate)
    {
        object objRet = null;
        while (true)
        {
            // MoveNext sits inside the try while the yield stays outside it, because C# forbids
            // yield return inside a try with a catch.
            try
            {
                if (!dataReadCrt.MoveNext())
                {
                    if (finishDelegate != null)
                    {
                        CoroutineResult resultpara = new CoroutineResult();
                        finishDelegate(resultpara);
                    }

                    break;
                }

                objRet = dataReadCrt.Current; //yield return 的id
                // The type must match exactly, so a subclass, or a result built with another T, is
                // passed on as an ordinary value.
                if (objRet != null && objRet.GetType() == typeof(CoroutineResult))
                {
                    CoroutineResult resultpara = (CoroutineResult)objRet;
                    if (finishDelegate != null)
                    {
                        finishDelegate(resultpara);
                    }
                    break;
                }
                    
            }
            catch (Exception e)
            {
                if (finishDelegate != null)
                {
                    CoroutineResult resultpara = new CoroutineResult();
                    resultpara.strErrMsg = e.Message;
                    Debug.LogError("Coroutine Exceprion:" + e);

                    finishDelegate(resultpara);
                }
                break;
            }

            yield return objRet;
        }
    }
}
