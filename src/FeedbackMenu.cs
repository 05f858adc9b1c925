/*
 * Collects a player feedback report through Unity User Reporting. Start configures the shared
 * client once and begins building a device report with a screenshot. Activate requires both input
 * fields, shaking empty ones, before Submit adds the summary and description and sends the report.
 * A wait overlay covers the send, and its callback clears the state and tweens the menu out.
 * Update pumps the reporting tasks every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Unity.Cloud.UserReporting;
using Unity.Cloud.UserReporting.Plugin;
using Crystal;

public class FeedbackMenu : BackMenu
{
    #region Fields
    TweenCollection Twn;
    UserReport CurrUserReport;
    UnityUserReportingUpdater UserUpdater;
    /// <summary>
    /// Guards Create, so a call made while the asynchronous report is still being built does
    /// nothing.
    /// </summary>
    bool IsCreating;

    [SerializeField] bool SelfReporting;
    [SerializeField] InputField IptSumm;
    [SerializeField] InputField IptDesc;
    [SerializeField] TweenCollection TwnSumm;
    [SerializeField] TweenCollection TwnDesc;
    [SerializeField] bool UseAnalytics = true;

    public bool IsSubmitting { get; private set; }

    public const string WaitId = "FbkWait";
    const string KeySubmit = "FbkSubmit";
    const string KeyDone = "FbkDone";
    #endregion

    protected override void Awake() {
        base.Awake();
        //Cache references
        Twn = GetComponent<TweenCollection>();
    }

    public void Activate() {
        // Empty fields are flagged by looping their tweens instead of submitting; Submit itself
        // also waits until a report exists.
        if(string.IsNullOrEmpty(IptSumm.text) || string.IsNullOrEmpty(IptDesc.text)) {
            if(string.IsNullOrEmpty(IptSumm.text)) {
                TwnSumm.RunTweenLoops();
            }
            if(string.IsNullOrEmpty(IptDesc.text)) {
                TwnDesc.RunTweenLoops();
            }
        } else {
            Submit();
        }
    }

    public void Deactivate() {
        EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Close));
        Twn.RunTweenOuts();
    }

    #region MonoBehaviour
    void Start() {
        Init();
    }

    void Init() {
        UserUpdater = new UnityUserReportingUpdater();
        // The client is global, so only the first menu configures it; later menus keep its
        // existing self-reporting and analytics flags.
        if(UnityUserReporting.CurrentClient == null) {
            UnityUserReporting.Configure();
            UnityUserReporting.CurrentClient.IsSelfReporting = SelfReporting;
            UnityUserReporting.CurrentClient.SendEventsToAnalytics = UseAnalytics;
        }
        Create();
    }

    void Update() {
        //Support updating of user report tasks
        UserUpdater.Reset();
        StartCoroutine(UserUpdater);
    }
    #endregion

    #region Event
    void Create() {
        if(!IsCreating) {
            IsCreating = true;
            //Create device report for player, collect screenshot
            UnityUserReporting.CurrentClient.CreateUserReport((report) => {
                if(string.IsNullOrEmpty(report.ProjectIdentifier)) {
                    LogWrap.LogError("User report project ID not set - set up cloud services or manually specify a project identifier");
                }
                string platform = "Unknown";
                string version = "0.0";
                foreach(var item in report.DeviceMetadata) {
                    if(item.Name == "Platform") {
                        platform = item.Value;
                    }
                    if(item.Name == "Version") {
                        version = item.Value;
                    }
                }
                // Joins the device metadata into one dimension, so Android and 9 give "Android.9";
                // missing entries fall back to "Unknown.0.0".
                report.Dimensions.Add(new UserReportNamedValue("Platform.Version",  string.Format("{0}.{1}", platform, version)));
                CurrUserReport = report;
                IsCreating = false;
            });
        }
    }

    void Submit() {
        // CurrUserReport is cleared after a send, and only Init creates a new one, so this menu
        // instance sends at most one report.
        if(!IsSubmitting && CurrUserReport != null) {
            IsSubmitting = true;
            if(IptSumm != null) {
                CurrUserReport.Summary = IptSumm.text;
            }
            if(IptDesc != null) {
                //Record player description
                var nvDesc = new UserReportNamedValue();
                nvDesc.Name = "Description";
                nvDesc.Value = IptDesc.text;
                CurrUserReport.Fields.Add(nvDesc);
            }
            //Send current report
            EventManager.FireWait(new WaitEventArgs(true, WaitId, KeySubmit));
            EventManager.FireFeedback(new FeedbackEventArgs(FeedbackState.Submit));
            UnityUserReporting.CurrentClient.SendUserReport(CurrUserReport, (success, sentReport) => {
                if(!success) {
                    EventManager.FireModalMsg(new ModalMsgEventArgs(false, "Error", "Could not connect to online services"));
                }
                CurrUserReport = null;
                IsSubmitting = false;
                // The done message appears only on success; on failure the error modal shows and
                // the overlay closes without one.
                EventManager.FireWait(new WaitEventArgs(false, WaitId, success ? KeyDone : null, 1f));
                Deactivate();
            });
        }
    }
    #endregion
}
