namespace GroceryStorebll
{
    public static class UserProfilebll
    {
    }
}
