/*
 * Declares the callback signature for a received multiplayer invitation plus auto-accept flag.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}
