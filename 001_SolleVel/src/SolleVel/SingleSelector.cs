namespace SolleVel
{
    /// <summary>
    /// An item of a SingleSelector group.
    /// </summary>
    public interface ISelectable
    {
        SingleSelector SingleSelector { get; set; }
        void M_Select();
        void M_Deselect();
    }

    /// <summary>
    /// 单选组：选中一项时其余各项取消选中。
    /// </summary>
    public class SingleSelector
    {
        private readonly ISelectable[] items;

        public SingleSelector(params ISelectable[] items)
        {
            this.items = items;
            foreach (var item in items)
            {
                item.SingleSelector = this;
            }
        }

        /// <summary>
        /// Deselects every other item, then selects this one (selecting the current one again
        /// raises its select again).
        /// </summary>
        public void SelectItem(ISelectable target)
        {
            foreach (var item in items)
            {
                if (item != target)
                {
                    item.M_Deselect();
                }
            }
            target.M_Select();
        }
    }
}
