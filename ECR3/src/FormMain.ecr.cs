// FormMain.ecr: the form's handle on the shared legacy device object, so this.ecr works beside the static facade ecr.
namespace ECR3
{
	public partial class FormMain
	{
		ECRDevice ecr
		{
			get { return ECR3.ecr.dev; }
		}
	}
}
