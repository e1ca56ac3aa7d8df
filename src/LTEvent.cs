/// <summary>
/// Pairs an integer id with a payload object of any type, both set by the constructor.
/// </summary>
public class LTEvent {
    public int id;

    // this will let you send in any object you want as a parameter
    public System.Object data;

    public LTEvent( int id, System.Object data ) {
        this.id = id;
        this.data = data;
    }
}
