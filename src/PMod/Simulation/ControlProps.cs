/*
 * Lists, in attachment order, the control-prop indices the simulation has collected. It follows a
 * chain of pointers kept in simulation memory. The head pointer is read from a fixed simulation
 * value, and each following link is read from a fixed offset inside the current prop's record.
 */
using System;
using System.Collections.Generic;

namespace PMod.Simulation {

    static class ControlProps {

        // The base memory offset in bytes of the first (index 0) control prop
        const int CONTROL_PROPS_OFFSET = 0x0019B010;

        // The size in bytes of each control prop
        const int CONTROL_PROP_SIZE = 0x00000BD0;

        static SimulationMemory memory = SingletonMonoBehaviour<SimulationMemory>.Instance;

        public static List<int> CollectedControlIndexOrder() {
            var order = new List<int>();
            try {
                byte[] firstCollectedPtr = memory.Read(SimulationValues.FIRST_COLLECTED_PROP_OFFSET);
                // The 8 bytes read at the fixed offset are used as an absolute address, and a
                // 2-byte index is read from that address.
                int currCollectedCtrlIndex = BitConverter.ToInt16(memory.ReadAbsolute(firstCollectedPtr, 2), 0);
                bool firstNodeCollected = currCollectedCtrlIndex != 0;
                if (!firstNodeCollected) { return order; }
                while (currCollectedCtrlIndex > 0) {
                    order.Add(currCollectedCtrlIndex);
                    currCollectedCtrlIndex = NextCollectedControlIndex(currCollectedCtrlIndex);
                }
            } catch {
            }
            return order;
        }

        /// <summary>
        /// The link is an 8-byte pointer stored 0xA30 bytes into the current prop's record; 4 bytes
        /// are read at its target, and the first 2 form the next index.
        /// </summary>
        static int NextCollectedControlIndex(int ctrlIndex) {
            SimulationValue nextCollectedOffset = new SimulationValue {
                offset = ControlIndexOffset(ctrlIndex) + 0x00000A30,
                bytes = 8
            };
            byte[] nextCollectedPtr = memory.Read(nextCollectedOffset);
            return BitConverter.ToInt16(memory.ReadAbsolute(nextCollectedPtr, 4), 0);
        }

        /// <summary>
        /// Records are laid out back to back, so index 2 maps to 0x0019B010 + 2 × 0xBD0 =
        /// 0x0019C7B0.
        /// </summary>
        static int ControlIndexOffset(int ctrlIndex) {
            return CONTROL_PROPS_OFFSET + ctrlIndex * CONTROL_PROP_SIZE;
        }

        static int ControlIndexAtOffset(int offset) {
            return (offset - CONTROL_PROPS_OFFSET) / CONTROL_PROP_SIZE;
        }
    }
}
