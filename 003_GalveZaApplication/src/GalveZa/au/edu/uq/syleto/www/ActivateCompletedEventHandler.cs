namespace GalveZa.au.edu.uq.syleto.www
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
	public delegate void ActivateCompletedEventHandler(object sender, ActivateCompletedEventArgs e);
}
