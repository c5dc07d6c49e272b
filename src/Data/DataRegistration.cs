/*
 * Holds a public player list; both registration methods are empty.
 */
using System.Collections.Generic;

namespace RalvoRix.Data
{
    public class DataRegistration
    {
        public List<PlayerData> _playerData;

        public void RegistrationStart() { }

        public void RegistrationEnd() { }
    }
}
