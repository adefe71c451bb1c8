/*
 * A plain holder for a titled list of text rows and their alignment.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PMod.Overworld.UI
{
    public class ScrollableListData
    {
        public string title;
        public string[] rows;
        public TextAnchor textAlignment = TextAnchor.MiddleCenter;
    }
}
