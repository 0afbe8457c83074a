namespace HIPAAClaimStatus.Classes {
    /// <summary>
    /// Explicit values fix each member's integer; codes 0 through 4 match ResponseStatus name for
    /// name.
    /// </summary>
    public enum RequestStatus {
        ErrorsInRecord = 0,
        ReadyToSend = 1,
        SentFail = 2,
        Sent = 3,
        Received999 = 4,
        Rejected = 5,
        ResponseReceived = 6
    }
    /// <summary>
    /// Has no members for codes 5 or 6.
    /// </summary>
    public enum ResponseStatus {
        ErrorsInRecord = 0,
        ReadyToSend = 1,
        SentFail = 2,
        Sent = 3,
        Received999 = 4
    }
}
