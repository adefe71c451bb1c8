/*
 * Decides whether each of five first-time King messages may be shown, allowing each at most once
 * per mission. OnPhysicsStart rebuilds the per-mission table, so it has to run before
 * TryTriggerKing1stMessage, which reads that dictionary.
 */
using System.Collections.Generic;
using PMod.Save;

namespace PMod.Gameplay {
    public class King1stMsgManager {
        private PModGameplay gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
        private XmlSaveFile saveFile = SingletonMonoBehaviour<XmlSaveFile>.Instance;

        private Dictionary<DefineEnum.GAMEMSG_1ST, bool> shownInCurrentMission;

        public void OnPhysicsStart() {
            shownInCurrentMission = new Dictionary<DefineEnum.GAMEMSG_1ST, bool>() {
                { DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_MAKIKOMI, false },
                { DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_KUZURE, false },
                { DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_MVMONO_FAILURE, false },
                { DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_MVMONO_SUCCESS, false },
                { DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_WATER, false },
            };
        }

        public bool TryTriggerKing1stMessage(DefineEnum.GAMEMSG_1ST msg) {
            // Returns false when the option is off, when the message is not one of the five
            // tracked kinds, or when it was already shown since the last physics start.
            if (!MessagesEnabled() || !shownInCurrentMission.ContainsKey(msg) || shownInCurrentMission[msg]) {
                return false;
            }

            if (msg == DefineEnum.GAMEMSG_1ST.GAMEMSG_1ST_KUZURE && gameplay.ActiveMission() != DefineEnum.GAMEINFO_MIS.MAS1) {
                // The rolling non-make-do message doesn't trigger in the normal tutorial level, probably it's an uncaught
                // bug with the make-do algorithms.
                return false;
            }

            // Marking the message before returning true makes a second request for it in the same
            // mission return false.
            shownInCurrentMission[msg] = true;
            return true;
        }

        private bool MessagesEnabled() {
            return saveFile.saveData.modOptions.showKing1stMessages;
        }
    }
}
