/// <summary>
/// Receives PBEMManager results: issued commands, non-zero return codes, and WWW error popup
/// outcomes.
/// </summary>
public interface PBEMObserver {
    void PBEMNotify(string issuedCommand, PBEMManager.NotifyResults notifyResults);
    void PBEMNotifyReturnCodeNonZero(PBEMManager.NotifyResults notifyResults);
    void PBEMNotifyOnWWWErrorPopupOKButtonClicked();
    void PBEMNotifyOnWWWOKReturnCodeNonZero();
}
