namespace App.Validation
{
    /// <summary>
    /// A view model that is told how many validation errors its view holds.
    /// </summary>
    public interface IValidationNotifier
    {
        void ValidationExceptionsChanged(int count);
    }
}
