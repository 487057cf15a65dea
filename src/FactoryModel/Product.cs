namespace FactoryModel
{
    /// <summary>
    /// One entry of the other-products list on the about page.
    /// </summary>
    public class Product
    {
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Application resource path of the product's icon.
        /// </summary>
        public string ImageSource { get; set; }
        public string StoreAddresss { get; set; }
    }
}
