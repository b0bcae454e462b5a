/*
 * Attributes for marking methods and annotating fields. EasePopupAttribute carries a label and a
 * popup mode and may appear more than once on a field. UniqueAttribute may appear at most once per
 * field.
 */
namespace TweenTools
{
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class MarkerAttribute : System.Attribute
    {
    }

    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class EasePopupAttribute : UnityEngine.PropertyAttribute
    {
        public enum PopupMode
        {
            Default,
            Custom,
            Fixed,
            Dynamic,
        }

        public string PopupLabel;
        public PopupMode Mode;

        /// <summary>
        /// Mode defaults to Default when only a label is passed.
        /// </summary>
        public EasePopupAttribute( string label, PopupMode mode = PopupMode.Default )
        {
            PopupLabel = label;
            Mode = mode;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field,
        AllowMultiple = false)]
    public class UniqueAttribute : UnityEngine.PropertyAttribute
    {
    }
}
