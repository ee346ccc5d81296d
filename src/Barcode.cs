namespace RussianPostTracking
{
    // The items of barcode.txt, split at the separator and trimmed.
    public class Barcode
    {
        public string[] Items;
    }
}
