/*
 * Holds every piece of user-facing text as a static string property with an English default,
 * grouped into nested static classes: login flow, general labels, menu entries, toasts, page
 * titles, inline prefixes, buttons, entry placeholders and the privacy notice. Every property has
 * a public setter, so any string can be replaced at run time, and every reader in the process sees
 * the new value. Culture.CultureCode is kept apart from the text and is read by GetCultureInfo to
 * produce the culture used for formatting. Several property names recur in different nested
 * classes with different or identical text, so callers must name the class.
 */
using Newtonsoft.Json;
using System.Globalization;

namespace TMSShared
{
    /// <summary>
    /// Static only, with no instance and no setup call, so each default is in place before the
    /// first read.
    /// </summary>
    public static class GUI
    {
        /// <summary>
        /// Builds a new CultureInfo from the current CultureCode on every call, so a change to the
        /// code takes effect on the next call with no cache to reset. A null code makes the
        /// constructor throw ArgumentNullException, a name the runtime does not recognize can throw
        /// CultureNotFoundException, and nothing here catches either.
        /// </summary>
        public static CultureInfo GetCultureInfo()
        {
            return new CultureInfo(Culture.CultureCode);
        }

        /// <summary>
        /// Holds the formatting culture on its own, so it can be changed independently of the text
        /// in the other classes.
        /// </summary>
        public static class Culture
        {
            /// <summary>
            /// GetCultureInfo passes this value unchanged, in the same language-region form as the
            /// default.
            /// </summary>
            public static string CultureCode { get; set; } = "en-US"; //Locale string to use in DateTime and other functions to localize output
        }

        /// <summary>
        /// Status, prompt and error text for signing in, for asking for a temporary password and
        /// for replacing it with a permanent one.
        /// </summary>
        public static class Login
        {
            /// <summary>
            /// LogIn differs only in letter case from the enclosing class name, and Titles.Login
            /// and Buttons.Login hold the same default text; each of the three is a separate
            /// property and changes independently.
            /// </summary>
            public static string LogIn { get; set; } = "Login";
            public static string LoggingIn { get; set; } = "Logging In";
            public static string TempWillBeMailed { get; set; } = "If you forgot your password, enter your email address. A temporary password will be emailed to you.";
           
            /// <summary>
            /// Status strings such as this one and LoggingIn carry no closing punctuation, unlike
            /// the full-sentence prompts that follow.
            /// </summary>
            public static string GettingReady { get; set; } = "Hang on, getting things ready";
            public static string PleaseEnterEmailPassword { get; set; } = "Please enter your email and password";

            public static string PleaseEnterEmail { get; set; } = "Please enter your email address";

            /// <summary>
            /// The temporary-password strings from here to MustReplacePassword cover both
            /// requesting one and entering it; they are separate properties with no link between
            /// them.
            /// </summary>
            public static string PleaseEnterTemporary { get; set; } = "Please enter the temporary password that was emailed to you";
            
            public static string LookingYouUp { get; set; } = "Looking you up in CLM Explorer";
            public static string PleaseChoosePermanent { get; set; } = "Please choose a new, permanent password";
            /// <summary>
            /// Written as two complete sentences, so it can be shown on its own without any
            /// surrounding text.
            /// </summary>
            public static string PasswordDontMatch { get; set; } = "Passwords don't match. Please confirm your password by typing it in both boxes.";
            public static string SendingTemporary { get; set; } = "Sending temporary password";
            /// <summary>
            /// Has no closing period, unlike MustReplacePassword just below.
            /// </summary>
            public static string SentTemporary { get; set; } = "Check your email inbox. A temporary password was sent";
            public static string MustReplacePassword { get; set; } = "You must replace your temporary password with a new one.";
        

            public static string Invalid { get; set; } = "Invalid email or password";
            /// <summary>
            /// Shares its name with Labels.CouldNotFind, which has different wording; which text
            /// appears depends only on the class the caller names.
            /// </summary>
            public static string CouldNotFind { get; set; } = "Sorry, we could not locate this email address. Contact your COBE or L&M Overseer and ask if your email address has been entered into the program.";
            public static string TemporaryIncorrect { get; set; } = "The temporary password you entered is incorrect.";
            /// <summary>
            /// Last of the login strings; like the other status text it has no closing punctuation.
            /// </summary>
            public static string WorkingOffline { get; set; } = "Working offline";
        }

        /// <summary>
        /// The largest group: section headings, part names, role names, onboarding text and short
        /// fragments that become sentences only when joined with other values.
        /// </summary>
        public static class Labels
        {
            /// <summary>
            /// These three headings correspond by name to the MeetingSectionType values Treasures,
            /// Apply and LAC that MeetingSection uses to pick colors.
            /// </summary>
            public static string MeetingSectionTreasures { get; set; } = "Treasures From God's Word";
            public static string MeetingSectionApply { get; set; } = "Apply Yourself to the Field Ministry";
            public static string MeetingSectionLAC { get; set; } = "Living as Christians";
            public static string OpeningSongPrayer { get; set; } = "Opening Song and Prayer";
            public static string OpeningComments { get; set; } = "Opening Comments";
            public static string GenerateAnticipation { get; set; } = "Generate anticipation for the program to follow";
            public static string DiggingForSpiritualGems { get; set; } = "Digging for Spiritual Gems";
            public static string Question30OrLess { get; set; } = "Question-and-answers of 30 seconds or less";
            public static string CongregationBibleStudy { get; set; } = "Congregation Bible Study";
            public static string ConcludingComments { get; set; } = "Concluding Comments";
            public static string ClosingSongPrayer { get; set; } = "Closing Song and Prayer";
            /// <summary>
            /// One of the few labels here that contains periods inside the text itself.
            /// </summary>
            public static string SongChosenByCO { get; set; } = "Song to be chosen by C.O.";
            public static string ApplyReadingTeaching { get; set; } = "Apply Yourself to Reading and Teaching";
            public static string AuxCounselor { get; set; } = "Aux. Counselor";
            public static string Prayer { get; set; } = "Prayer";
            public static string OpeningPrayer { get; set; } = "Opening Prayer";
            public static string ClosingPrayer { get; set; } = "Closing Prayer";
            public static string Chairman { get; set; } = "Chairman";
            public static string Treasures { get; set; } = "Treasures";
            public static string Digging { get; set; } = "Digging";

            /// <summary>
            /// The property names are short while the defaults spell out the full part name; each
            /// Vid variant differs from its base text only by the trailing word Video.
            /// </summary>
            public static string ICVid { get; set; } = "Initial Call Video";
            public static string IC { get; set; } = "Initial Call";
            public static string MI { get; set; } = "Memorial Invitation";
            public static string RV { get; set; } = "Return Visit";
            public static string RV1Vid { get; set; } = "First Return Visit Video";
            public static string RV1 { get; set; } = "First Return Visit";
            public static string RV2Vid { get; set; } = "Second Return Visit Video";
            public static string RV2 { get; set; } = "Second Return Visit";
            public static string BS { get; set; } = "Bible Study";
            /// <summary>
            /// LACParts and CBS keep their abbreviations in the displayed text, while CBSConductor
            /// and CBSReader add a role word after the same abbreviation.
            /// </summary>
            public static string LACParts { get; set; } = "LAC Parts";
            public static string CBS { get; set; } = "CBS";
            public static string CBSConductor { get; set; } = "CBS Conductor";
            public static string CBSReader { get; set; } = "CBS Reader";


            /// <summary>
            /// Role and part names used as plain labels; none carries punctuation or edge spaces,
            /// so callers add any separator.
            /// </summary>
            public static string Talk { get; set; } = "Talk";
            public static string ApplyTalk { get; set; } = "Apply Talk";
            public static string BibleReading { get; set; } = "Bible Reading";
            public static string ApplyDemo { get; set; } = "Apply Demo";
            public static string Assistant { get; set; } = "Assistant";
            public static string Timing { get; set; } = "Timing";
            public static string Participants { get; set; } = "Participants";
            public static string History { get; set; } = "History";
            public static string AssignmentHistory { get; set; } = "Assignment History";
            public static string StudyHistory { get; set; } = "Study History";
            public static string StudyPoint { get; set; } = "Study Point";
            public static string Notes { get; set; } = "Notes";
            public static string Study { get; set; } = "Study";
            public static string Theme { get; set; } = "Theme";
            public static string Song { get; set; } = "Song";
            public static string Source { get; set; } = "Source";
            public static string Student { get; set; } = "Student";
            public static string Reader { get; set; } = "Reader";
            public static string Speaker { get; set; } = "Speaker";
            public static string Brother { get; set; } = "Brother";
            public static string Sister { get; set; } = "Sister";
            /// <summary>
            /// MS keeps its periods in the text, while the plural MSs further down is written with
            /// an apostrophe instead.
            /// </summary>
            public static string MS { get; set; } = "M.S.";
            public static string Elder { get; set; } = "Elder";
            public static string Active { get; set; } = "Active";
            public static string Inactive { get; set; } = "Inactive";
            public static string Publisher { get; set; } = "Publisher";
            public static string FamilyHead { get; set; } = "Family Head";
            public static string CLMAssignment { get; set; } = "CLM Assignment";
            public static string CLMTitle { get; set; } = "Christian Life & Ministry Meeting";
            /// <summary>
            /// Worded differently from Toasts.AddedToCalendar; the two are independent properties.
            /// </summary>
            public static string AssignmentWasAdded { get; set; } = "Assignment was added to your Calendar";
            public static string Welcome { get; set; } = "Welcome!";
            public static string Email { get; set; } = "Email";
            public static string Password { get; set; } = "Password";
            public static string AutoSignin { get; set; } = "Sign in Automatically";
            public static string ForgetPassword { get; set; } = "Forget Your Password?";
            
            /// <summary>
            /// Contains two newline characters, splitting the text into two paragraphs wherever
            /// line breaks are shown.
            /// </summary>
            public static string DesignedForCLME { get; set; } = "This app is designed for users of the CLM Explorer progam.\n\nWe will attempt to look you up, and send a temporary password.";
            public static string Confirm { get; set; } = "Confirm";
            public static string DoesCongUseCLME { get; set; } = "Does your congregation use CLM Explorer?";
            public static string PleaseConsult { get; set; } = "Please consult with your C.O.B.E. or CLM Overseer if you are unsure.";
            /// <summary>
            /// Carries a web address as part of the sentence; it is plain text and nothing here
            /// opens it.
            /// </summary>
            public static string VisitWebsite { get; set; } = "Visit www.quabevio.example to learn more";
            public static string GreatLetsLookup { get; set; } = "Great! Now let's look you up. Please enter your email address. (Not visible in the app.)";
            
            public static string EnsureEmailEntered { get; set; } = "Make sure your C.O.B.E. or CLM Overseer has your current address recorded in the QuabeVio system";
            /// <summary>
            /// Not the same text as Login.CouldNotFind, although the names match.
            /// </summary>
            public static string CouldNotFind { get; set; } = "Hmmm. We couldn't find that email address.  Please consult with your C.O.B.E. or CLM Overseer and make sure they have your current email address.";
            public static string FoundYou { get; set; } = "Found you! A temorary password has been sent. Please check your inbox.";
            public static string RequestPush { get; set; } = "Would like to receive push notifications?";
            
            /// <summary>
            /// Onboarding strings from here on pair a question with a follow-up explanation; each
            /// is a separate property, so a caller decides how they are combined.
            /// </summary>
            public static string PushRecommended { get; set; } = "We highly recommended it. This will allow you to receive notifications of upcoming assignments. (You can always switch these off later.)";
            public static string CongratsAllDone { get; set; } = "Congratulations! All done, let's log in";
            public static string RememberInbox { get; set; } = "Remember to check your inbox and use the temporary password we sent you.";

            //FamilyLayout.cs
            public static string Which { get; set; } = "Which";
            /// <summary>
            /// Step and Of carry no spaces or numbers, so a caller must add both: Step, 2, Of and 5
            /// joined with single spaces give Step 2 of 5.
            /// </summary>
            public static string Step { get; set; } = "Step";
            public static string Of { get; set; } = "of";

            //MeetingParts.cs
            public static string MinAbbrev { get; set; } = "min";
            /// <summary>
            /// Fragments meant to follow a number: 3, MinAbbrev and OrLess joined with spaces give
            /// 3 min or less, and Plus and Counsel add a second duration the same way.
            /// </summary>
            public static string OrLess { get; set; } = "or less";
            public static string Plus { get; set; } = "plus";
            public static string Counsel { get; set; } = "counsel";
            /// <summary>
            /// Has no trailing colon or space, so the time that follows needs its own separator.
            /// </summary>
            public static string EndBy { get; set; } = "End by";

            public static string Congregation { get; set; } = "Congregation";
            public static string Language { get; set; } = "Language";
            public static string Meeting { get; set; } = "Meeting";
            /// <summary>
            /// Congregation, Language, Meeting and SpecialDates are bare nouns with no punctuation,
            /// usable as field captions.
            /// </summary>
            public static string SpecialDates { get; set; } = "Special Dates";
            //DashboardMain.cs
            public static string YouHave { get; set; } = "You have";
            /// <summary>
            /// YouHave, a count and one of these strings form a sentence only when joined with
            /// spaces, as in You have 2 unconfirmed assignments; the plural is fixed, so a count of
            /// 1 still reads assignments.
            /// </summary>
            public static string UnconfirmedAssignments { get; set; } = "unconfirmed assignments";
            public static string UpcomingAssignments { get; set; } = "upcoming assignments";
            public static string Alerts { get; set; } = "Alerts";
            /// <summary>
            /// Plural captions for groups of people; FamilyMembers is the only one of two words.
            /// </summary>
            public static string Publishers { get; set; } = "Publishers";
            public static string Elders { get; set; } = "Elders";
            public static string MSs { get; set; } = "MS's";
            public static string FamilyMembers  { get; set; } = "Family Members";


            //PickerMeetingClass
            public static string Main { get; set; } = "Main";
            /// <summary>
            /// Each class has a short name and a longer name; note that MainClass reads Main Hall
            /// while SecondClass and ThirdClass end in Class.
            /// </summary>
            public static string MainClass { get; set; } = "Main Hall";
            public static string Second { get; set; } = "Second";
            public static string SecondClass { get; set; } = "Second Class";
            public static string Third { get; set; } = "Third";
            public static string ThirdClass { get; set; } = "Third Class";

            //PickerMeetingParts
            public static string ChairmanMode { get; set; } = "Chairman Mode";
            /// <summary>
            /// Singular and plural are separate properties, so the caller picks one by count;
            /// nothing here chooses between them.
            /// </summary>
            public static string DismissAuxClassSingular { get; set; } = "Dismiss Aux. Class";
            public static string DismissAuxClassPlural { get; set; } = "Dismiss Aux. Classes";
            public static string CircuitAssembly { get; set; } = "Circuit Assembly";
            public static string COVisit { get; set; } = "Circuit Overseer Visit";
            /// <summary>
            /// Abbreviated counterpart of COVisit; both are settable independently.
            /// </summary>
            public static string COVisitAbbrev { get; set; } = "C.O. Visit";
            public static string COServiceTalk { get; set; } = "Service Talk";


            //PickerEveryone
            public static string Me { get; set; } = "Me";
            /// <summary>
            /// Me, MyFamily and Everyone are three separate choices with no shared prefix or
            /// ordering rule between them.
            /// </summary>
            public static string MyFamily { get; set; } = "My Family";
            public static string Everyone { get; set; } = "Everyone";

            public static string ThisWeek { get; set; } = "This Week";
            /// <summary>
            /// ThisWeek and SelectWeek are short captions with no punctuation.
            /// </summary>
            public static string SelectWeek { get; set; } = "Select a Week";
            public static string CLMReminder { get; set; } = "CLM Reminder";
            /// <summary>
            /// ReminderPre and ReminderPost have no edge spaces, so an assignment name placed
            /// between them needs a space on each side: Just a reminder that you have the Bible
            /// Reading assignment this week.
            /// </summary>
            public static string ReminderPre { get; set; } = "Just a reminder that you have the";
            public static string ReminderPost { get; set; } = "assignment this week";
            public static string UsedFor { get; set; } = "Used For";
            /// <summary>
            /// Confirmed and Unconfirmed form a pair of status words, and the latter is also the
            /// singular stem of UnconfirmedAssignments above.
            /// </summary>
            public static string Confirmed { get; set; } = "Confirmed";
            public static string Unconfirmed { get; set; } = "Unconfirmed";


            /// <summary>
            /// About-page captions only; no version or build values are held here.
            /// </summary>
            public static string About { get; set; } = "About";
            public static string AppVersion { get; set; } = "App Version";
            public static string BuildNumber { get; set; } = "Build Number";
            public static string Website { get; set; } = "Website";
            public static string HomePage { get; set; } = "Home Page";


        }
        /// <summary>
        /// Menu captions; Home, Assignments, Meeting and Logout repeat default text found in other
        /// classes but are separate properties.
        /// </summary>
        public static class Menu
        {
            public static string Home { get; set; } = "Home";
            public static string Assignments { get; set; } = "Assignments";
            public static string Meeting { get; set; } = "Meeting";
            public static string Profile { get; set; } = "Profile";
            public static string Students { get; set; } = "Students";
            public static string Logout { get; set; } = "Logout";
            public static string More { get; set; } = "More";
        }

        /// <summary>
        /// Short notices; all end with a period except CouldNotConnect.
        /// </summary>
        public static class Toasts
        {
            public static string NothingToDisplay { get; set; } = "There is no meeting information to display.";
            public static string CouldNotConnect { get; set; } = "Could not connect";
            public static string NewData { get; set; } = "Data has been updated.";
            public static string ReminderSent { get; set; } = "Reminder was sent.";
            public static string CouldNotSendReminder { get; set; } = "Unable to send reminder at this time.";
            /// <summary>
            /// Worded differently from Labels.AssignmentWasAdded; changing one leaves the other as
            /// it was.
            /// </summary>
            public static string AddedToCalendar { get; set; } = "Assignment added to Calendar.";
        }

        /// <summary>
        /// Page title text; TMS is kept as the bare abbreviation.
        /// </summary>
        public static class Titles
        {
            public static string AssignmentDetails { get; set; } = "Assignment Details";
            public static string TMS { get; set; } = "TMS";
            public static string Studies { get; set; } = "Studies";
            public static string FindStudent { get; set; } = "Find Student";
            public static string Comments { get; set; } = "Comments";
            public static string Assignments { get; set; } = "Assignments";
            public static string Login { get; set; } = "Login";
            public static string Home { get; set; } = "Home";

            /// <summary>
            /// AwayDates is the only two-word title apart from AssignmentDetails, FindStudent and
            /// the others above; all carry no punctuation.
            /// </summary>
            public static string AwayDates { get; set; } = "Away Dates";
        }

        /// <summary>
        /// Prefixes that sit directly before a value: each ends in a colon and a space, so Length
        /// followed by 5 min gives Length: 5 min with no extra separator.
        /// </summary>
        public static class Spans
        {
            public static string Length { get; set; } = "Length: ";
            public static string Location { get; set; } = "Location: ";
            public static string WorkingOn { get; set; } = "Working on study: ";
            public static string WorkingWith { get; set; } = "Working with: ";
        }

        /// <summary>
        /// Button captions; Confirm appears here, in Labels and in Placeholders, and each copy is
        /// settable on its own.
        /// </summary>
        public static class Buttons
        {
            public static string AddToCalendar { get; set; } = "Add to Calendar";
            public static string GetStarted { get; set; } = "Get Started";
            public static string Login { get; set; } = "Login";
            public static string Logout { get; set; } = "Logout";
            public static string SoundsGood { get; set; } = "Sounds Good";
            public static string NotNow { get; set; } = "Not Now";
            /// <summary>
            /// Contains a dash and an exclamation mark, unlike the plain one- or two-word captions
            /// around it.
            /// </summary>
            public static string YesLetsStart { get; set; } = "Yes - Let's get started!";
            public static string NoOrUnsure { get; set; } = "No, or I'm Unsure";
            public static string LookMeUp { get; set; } = "Look Me Up";
            public static string IAgree { get; set; } = "I Agree";
            public static string LoginNow { get; set; } = "Login now";
            public static string Next { get; set; } = "Next";

            public static string AddSpecialDate { get; set; } = "Add Special Date";
            public static string CreateAccount { get; set; } = "Create Account";
            public static string TakeTheTour { get; set; } = "Take the Tour";
            public static string Cancel { get; set; } = "Cancel";
            public static string SendTempPassword { get; set; } = "Send Temp Password";
            public static string Confirm { get; set; } = "Confirm";
            public static string Remind { get; set; } = "Remind";
        }

        /// <summary>
        /// Hint text for entry fields; Confirm here is distinct from the button caption with the
        /// same name and text.
        /// </summary>
        public static class Placeholders
        {
            public static string Confirm { get; set; } = "Confirm";
            /// <summary>
            /// YourNewPassword and TemporaryPassword name the two password fields of the
            /// temporary-to-permanent flow in Login.
            /// </summary>
            public static string YourNewPassword { get; set; } = "Your New Password";
            public static string TemporaryPassword { get; set; } = "Temporary Password";
            public static string Email { get; set; } = "Email"; //Email Address
            public static string Password { get; set; } = "Password";
        }

        /// <summary>
        /// The privacy notice is split into a title, an opening sentence in two pieces, and
        /// question and answer pairs.
        /// </summary>
        public static class Privacy
        {
            public static string Title { get; set; } = "Privacy Policy";
            /// <summary>
            /// Ends mid-sentence with two trailing spaces, and KeyPoints begins with two leading
            /// spaces and finishes the sentence, so text placed between them keeps a gap on both
            /// sides; joined directly, the two leave four spaces in a row.
            /// </summary>
            public static string ImportantUnderstand { get; set; } = "It's important to understand what information this QuabeVio app collects and uses about you, and how you control it. The website  ";
            public static string KeyPoints { get; set; } = "  explains everything, but here are the key points:";
            /// <summary>
            /// Each question heading ends in a newline so its answer starts on the next line; none
            /// of the answers ends in a newline.
            /// </summary>
            public static string WhyCollect { get; set; } = "Why does QuabeVio collect data?\n";
            public static string CustomizedExperience { get; set; } = "To give you a customized app experience. You will be able to see your upcoming assignments and view your assignment history.";
            public static string WhatsCollected { get; set; } = "What data is collected?\n";
            public static string NothingSensitive { get; set; } = "In a nutshell, you don't need to worry about any sensitive data, because we don't collect any. Not your street address, phone number, credit card/financial details, birthdate etc. Only the very minimum (your name and email address).";
            public static string WhatRights { get; set; } = "What are my rights? Can I opt out?\n";
            public static string OptoutMethod { get; set; } = "Absolutely. Simply contact your C.O.B.E. or CLM Overseer and ask him to remove your email address from the QuabeVio program.";
            public static string IsInfoSecure { get; set; } = "Is my information secure?\n";
            public static string InfoEncrypted { get; set; } = "Yes. All information is encrypted, transferred and stored using the latest industry-standard banking-grade encryption.";
            public static string WhoShares { get; set; } = "Whom is my data shared with?\n";
            /// <summary>
            /// Last answer; with no trailing newline, anything appended after it must add its own
            /// line break.
            /// </summary>
            public static string ShareNobody { get; set; } = "Nobody.";

        }
    }
}
