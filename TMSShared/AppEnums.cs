namespace TMSShared
{
    /// <summary>
    /// Selects a page to display on the UI
    /// </summary>
    public enum AppPage
    {
        None,
        Assignments,
        Home,
        Meeting,
        Students,
        Messages,
        Profile,
        About,
        Logout
    }

    /// <summary>
    /// Only the values up to MI are numbered explicitly. From MIAsst on, each value is the previous
    /// one plus one, so inserting or reordering members shifts every later number. Stored history
    /// and UseForFlags mapping depend on these numbers.
    /// </summary>
    public enum AssignmentType
    {
        /// <summary>
        /// Unknown
        /// </summary>
        None = 0,

        /// <summary>
        /// Chairman
        /// </summary>
        Chairman = 1,

        /// <summary>
        /// Prayer
        /// </summary>
        Prayer = 2,

        /// <summary>
        /// Treasures talk
        /// </summary>
        TreasTalk = 3,

        /// <summary>
        /// Treasures digging
        /// </summary>
        TreasDigging = 4,

        /// <summary>
        /// Bible Reading
        /// </summary>
        BibleReading = 5,

        /// <summary>
        /// Apply Yourself demo - obsolete
        /// </summary>
        AYRT = 6,

        /// <summary>
        /// Apply IC Video Showing
        /// </summary>
        ICVid = 7,

        /// <summary>
        /// Apply IC Demonstration
        /// </summary>
        IC = 8,

        /// <summary>
        /// Apply IC Demo Assistant
        /// </summary>
        ICAsst = 9,

        /// <summary>
        /// Apply Demo Video Showing
        /// </summary>
        MIVid = 10,

        /// <summary>
        /// Apply Demonstration Meeting Initial (aka ICMI) 
        /// </summary>
        MI = 11,
        /// <summary>
        /// Apply Demonstration Meeting Initial Assistant (aka ICMI Asst) 
        /// </summary>
        MIAsst,

        /// <summary>
        /// Apply RV1 Video
        /// </summary>
        RV1Vid,

        /// <summary>
        /// Apply Return Visit Demo 1
        /// </summary>
        RV1,

        /// <summary>
        /// Apply Return Visit Assistant 1
        /// </summary>
        RV1Asst,

        /// <summary>
        /// Apply RV2 Video
        /// </summary>
        RV2Vid,

        /// <summary>
        /// Apply Return Visit Demo 2
        /// </summary>
        RV2,

        /// <summary>
        /// Apply Return Visit Assistant 2
        /// </summary>
        RV2Asst,

        /// <summary>
        /// Apply RV3 Video
        /// </summary>
        RV3Vid,

        /// <summary>
        /// Apply Return Visit Demo 3
        /// </summary>
        RV3,

        /// <summary>
        /// Apply Return Visit Assistant 3
        /// </summary>
        RV3Asst,

        /// <summary>
        /// Apply Bible Study
        /// </summary>
        BS,

        /// <summary>
        /// Apply Bible Study Assistant
        /// </summary>
        BSAsst,

        /// <summary>
        /// Living as Christians talk
        /// </summary>
        Talk,

        /// <summary>
        /// Living as Christians Part
        /// </summary>
        LAC,

        /// <summary>
        /// Christian Life and Ministry - Conductor
        /// </summary>
        CBSConductor,

        /// <summary>
        /// Christian Life and Ministry - Reader
        /// </summary>
        CBSReader,

        /// <summary>
        /// Auxiliary Class Counselor
        /// </summary>
        AuxCounselor,

        /// <summary>
        /// Apply Return Visit Demo in PT/WT = EV = Every Visit
        /// </summary>
        RV,

        /// <summary>
        /// Apply Return Visit Assistant in PT/WT = EV = Every Visit
        /// </summary>
        RVAsst,

        /// <summary>
        /// Parts from Pioneer School
        /// </summary>
        PT,

        /// <summary>
        /// Watchtower Study - Conductor
        /// </summary>
        WTConductor,

        /// <summary>
        /// Watchtower Study - Reader
        /// </summary>
        WTReader,

        /// <summary>
        /// Audio Mixer
        /// </summary>
        Mixer,

        /// <summary>
        /// Video Assistant to Audio Mixer
        /// </summary>
        VideoAsst,

        /// <summary>
        /// Mike Handler
        /// </summary>
        MikeHandler,

        /// <summary>
        /// Microphone on Platform
        /// </summary>
        Platform,

        /// <summary>
        /// Attendant (Main Hall)
        /// </summary>
        MainAttendant,

        /// <summary>
        /// Attendant at Door
        /// </summary>
        DoorAttendant,

        /// <summary>
        /// Lawn Care Captain
        /// </summary>
        LawnCaptain,

        /// <summary>
        /// Lawn Care Assistant
        /// </summary>
        LawnAsst,

        /// <summary>
        /// Service Talk
        /// </summary>
        SvcConductor,

    }
    public enum CustomCellGotoTarget
    {
        None,
        AwayDates,
        AssignmentHistory,
        StudyHistory,
        Student,
        UseFor,
        UpcomingAssignments,
        WebHome,
        WebPrivacy
    }

    public enum CustomCellType
    {

        AlertViewCell,
        AssignmentViewCell,
        ChipsViewCell,
        EditorViewCell,
        HeadingViewCell,
        MeetingPartViewCell,
        NextWeekViewCell,
        SynopsisViewCell,
        TextViewCell,
        WorksheetListViewCell,
        WorksheetTextViewCell,
        WorksheetRemarksViewCell,
        WorksheetStudyViewCell,
        WorksheetSynopsisViewCell,
        WorksheetTimingViewCell
    }

    public enum DataSectionAssignments
    {
        None,
        Assignments
    }

    public enum DataSectionCalendar
    {
        None,
        Calendar
    }

    public enum DataSectionCong
    {
        None,
        Congregation,
        FSG,
        SpecialDates,
        Memos,
        ReminderBody
    }

    public enum DataSectionStudents
    {
        None,
        Families,
        Students,
        Availability
    }

    public enum DataSectionStudies
    {
        None,
        Studies2019,
        Summaries,
        HowTo
    }

    public enum DataSectionStudyHist
    {
        None,
        StudyHistory
    }

    public enum DataSectionTalkHist
    {
        None,
        TalkHistory
    }

    public enum DeptType
    {
        Teaching,
        Sound,
        Attendant,
        Cleaning,
    }


    public enum DeviceType
    {
        /// <summary>
        /// iOS device
        /// </summary>
        iOS,
        /// <summary>
        /// Android device
        /// </summary>
        Android
    }

    /// <summary>
    /// Passes the state of the UI between prayer list/distribution lists
    /// </summary>
    public enum DisplayMode
    {
        MeOnly,
        MyFamily,
        Everyone
    };

    public enum LogType
    {
        /// <summary>
        /// Not set
        /// </summary>
        Unknown,
        /// <summary>
        /// We just want to record something specific
        /// </summary>
        Message,
        /// <summary>
        /// Log an error message of some kind.
        /// </summary>
        Error
    }

    /// <summary>
    /// Unknown is first, so a default-initialized response reads as Unknown, not Success.
    /// </summary>
    public enum LoginSuccessCode
    {
        Unknown,
        Success,
        InvalidCredentials,
        ConnectionError,
        Busy,
        TemporaryPasswordSent,
        PermanentPasswordRequired
    }

    public enum MeetingPageDisplayMode
    {
        Publisher = 0,

        /// <summary>
        /// App is set to PIN entered, hasn't yet begun the meeting
        /// </summary>
        ChairmanPreMeeting = 1,

        /// <summary>
        /// App is set to PIN entered, meeting is in-progress.
        /// </summary>
        ChairmanDuringMeeting = 2,

        /// <summary>
        /// App is set to PIN entered, meeting is completed (or close to completing, anyway)
        /// </summary>
        ChairmanAfterMeeting = 3
    }

    public enum MeetingSectionType
    {
        Unknown,
        Treasures,
        Apply,
        LAC
    }

    public enum MeetingType
    {
        CLM,
        PTWT,
        LawnCare,
        Cleaning
    }

    /// <summary>
    /// Tracks the statuses of messages.
    /// </summary>
    public enum MessageState
    {
        /// <summary>
        /// A message hasn't been sent yet... or we tried to send, but the message is marked as such.
        /// </summary>
        Unsent = 0,

        /// <summary>
        /// A message has been sent.
        /// </summary>
        Sent = 1
    }

    /// <summary>
    /// Differentiates between confirmation & chat messages, which are handled slightly differently.
    /// </summary>
    public enum MessageType
    {
        Confirmation,
        Chat
    }

    public enum OverSeerType
    {
        COBE,
        LaMMO,
        TalkCoordinator,
        SoundOverSeer
    }

    /// <summary>
    /// These numeric values are fixed explicitly. Do not renumber them.
    /// </summary>
    public enum PartLocation
    {
        /// <summary>
        /// used for U.S. and countries that do not use a second hall
        /// </summary>
        MainHall = 0,

        /// <summary>
        /// located as placed in study edition
        /// </summary>
        SecondClass = 1,

        /// <summary>
        /// Third class
        /// </summary>
        ThirdClass = 2
    }

    /// <summary>
    /// Used for student availability notes & history records.
    /// </summary>
    public enum PartType
    {
        /// <summary>
        /// We're not sure what this is
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// First song
        /// </summary>
        Song1,

        /// <summary>
        /// Opening comments
        /// </summary>
        OpeningComments,

        /// <summary>
        /// Treasures From God's Word talk
        /// </summary>
        TreasTalk,

        /// <summary>
        /// Spiritual Gems
        /// </summary>
        TreasDigging,

        /// <summary>
        /// Bible Reading
        /// </summary>
        BibleReading,

        /// <summary>
        /// Apply Part 1
        /// </summary>
        Apply1,

        /// <summary>
        /// Apply Part 2
        /// </summary>
        Apply2,

        /// <summary>
        /// Apply Part 3
        /// </summary>
        Apply3,

        /// <summary>
        /// Apply Part 4
        /// </summary>
        Apply4,

        /// <summary>
        /// Second song
        /// </summary>
        Song2,

        /// <summary>
        /// Living as Disciples, Part 1
        /// </summary>
        LAC1,

        /// <summary>
        /// Living as Disciples, Part 2
        /// </summary>
        LAC2,

        /// <summary>
        /// Christian Life and Ministry Study
        /// </summary>
        CBS,

        /// <summary>
        /// Circuit Overseer Part
        /// </summary>
        COTalk,

        /// <summary>
        /// Closing Comments
        /// </summary>
        ClosingComments,

        /// <summary>
        /// Third song
        /// </summary>
        Song3

    }

    /// <summary>
    /// Member order fixes the numeric values, and Publisher is the default, 0.
    /// </summary>
    public enum PioneerType
    {
        Publisher,
        RegularAux,
        Pioneer,
        SpecialPioneer,
        Missionary
    }

    /// <summary>
    /// Used when prayer assigned for CoTalk, because we'll need to know which one(s).
    /// </summary>
    public enum PrayerOption
    {
        /// <summary>
        /// None is 0, so an unset option means no prayer.
        /// </summary>
        None = 0,
        Both = 1,
        OpeningOnly = 2,
        ClosingOnly = 3
    }

    public enum SignalRMessageCategory
    {
        Join,
        Leave,
        Update,
        Error
    }

    /// <summary>
    /// The order must stay Publisher, MS, Elder. This is separate from the RespFlags encoding,
    /// where 1 means MS and 2 means Elder.
    /// </summary>
    public enum StudentResponsibility
    {
        Publisher,
        MS,
        Elder
    }

    public enum SyncDirection
    {
        Bidirectional,
        DownloadOnly,
        UploadOnly
    }

    public enum SynopsisType
    {
        Gem,
        Question,
        Video,
        Demo,
        Talk
    }

    public enum TaskHistResult
    {
        Completed,
        Cancelled,
        FilledIn,
        Pending
    }
}
