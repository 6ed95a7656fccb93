namespace ZaldaLia.ClanSystem
{
    /// <summary>
    /// MemberInfo.Role values that show a member as the crew's leader: the admin, and a former
    /// admin the server keeps as leader after handing the role on.
    /// </summary>
    public static class MemberRole
    {
        public const int LEADER = (int)Role.eAdmin;
        public const int EX_LEADER = 3;
    }
}
