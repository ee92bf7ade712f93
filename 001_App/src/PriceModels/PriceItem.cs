namespace PriceModels {
    public class PriceItem {
        decimal price;
        public decimal Price { get => price; set => price = value; }
        public void SetPrice(decimal value) => Price = value;
        public decimal GetMoney() => Price;
        public string TypeName { get; set; }
        /// <summary>
        /// Not derived from Price; set it separately.
        /// </summary>
        public string PriceStr { get; set; }
        public bool IsSelect { get; set; }
    }
}
