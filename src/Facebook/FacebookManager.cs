/*
 * Callback types used by Facebook calls: plain success and failure signals, one that returns an
 * app-request result and one that returns parsed inbox entries.
 */
using UnityEngine;
using MelleVel.State;
using Facebook.Unity;

namespace MelleVel.Facebook
{
    public delegate void LoginSuccessCallBack();

    public delegate void FailedCallBack();

    public delegate void AppRequestSuccessCallBack(IAppRequestResult response);

    public delegate void SyncSuccessCallBack();

    public delegate void ActionSuccessCallBack();

    public delegate void InboxSuccessCallBack(MelleVel.Facebook.Elements.InboxItemCollection response);
}
