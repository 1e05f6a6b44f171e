namespace BRIVAVIK;

public partial class App {
}
