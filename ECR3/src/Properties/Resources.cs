// Properties.Resources: the type whose name locates the embedded ECR3.Properties.Resources.resources (invoice templates).
namespace ECR3.Properties
{
	internal class Resources
	{
	}
}
