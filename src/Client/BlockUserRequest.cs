/*
 * Builds a game.blockUser request that sends one user id and leaves the reply unread.
 */
using UnityEngine;
using Client.Data;

namespace Client
{
    public class BlockUserRequest : LanmeLinRequest
    {
        private string userId;

        public BlockUserRequest(string userId)
        {
            this.userId = userId;
        }
        public override void OnResult(AuthWWW.Result result)
        {

        }

        public override string GetCommand()
        {
            return "game.blockUser";
        }

        public override void Populate(AuthWWWForm form)
        {
            // The id goes out as given under the key "userId", with no check for null or empty.
            form.Add("userId", userId);
        }
    }
}
