/*
 * Applies animation keys between lastTime and time to a skeleton, collecting fired events and
 * mixing by alpha.
 */
namespace Spine {
public interface Timeline {
	void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
}
}
