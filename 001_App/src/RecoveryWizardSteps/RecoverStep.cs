namespace RecoveryWizardSteps
{
    /// <summary>
    /// The pages of the account recovery wizard, in order.
    /// </summary>
    public enum RecoverStep
    {
        Account,
        ChooseMethod,
        Verify,
        ResetPassword,
        Completed
    }
}
