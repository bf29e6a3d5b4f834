/*
 * A profile storage contract: start, load and save named string profiles, flush, and report
 * edit-mode support.
 */
using UnityEngine;

namespace MadLevelManager {    
    public interface IMadLevelProfileBackend {
        void Start ();
        string LoadProfile (string profileName);
        void SaveProfile (string profileName, string value);
        void Flush ();
        bool CanWorkInEditMode ();
    }
}
