/*
 * Carries only a UserName string, which is null until set.
 */
namespace QuadaRo.viewModel
{
    public class EmployeeSend
    {
        public string UserName { get; set; }
    }
}
