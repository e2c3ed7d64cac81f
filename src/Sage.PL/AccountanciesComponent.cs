// AccountanciesComponent: the accounting offices' user service.
namespace AccountanciesComponent
{
    public class AccountanciesUserService
    {
    }
}
