namespace TMSShared
{
    /// <summary>
    /// Sections of DataGetDTO that are carried as they come; nothing reads their members.
    /// </summary>
    public class CLMCurriculum
    {
    }

    public class Congregation
    {
    }

    public class Families
    {
    }

    public class Delegation
    {
    }

    public class Confirmation
    {
    }
}
