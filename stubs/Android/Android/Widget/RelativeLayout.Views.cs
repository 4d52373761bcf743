// Stand-in for the Android platform on this machine: the rules that place a relative layout's child, kept with its layout parameters.
namespace Android.Widget;

public partial class RelativeLayout
{
    public new partial class LayoutParams
    {
        private readonly HashSet<LayoutRules> rules = new();

        internal IReadOnlyCollection<LayoutRules> Rules => rules;

        // A rule that takes no other view, such as aligning with the parent's bottom.
        public void AddRule(LayoutRules verb) => rules.Add(verb);
    }
}
