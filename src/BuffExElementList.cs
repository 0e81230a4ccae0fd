/*
 * Holds every BuffExElement that shares one buff id. BuffExData.create fills list in stream order.
 */
using System.Collections.Generic;

public class BuffExElementList {
	public int id;
	public List<BuffExElement> list;
	
	public BuffExElementList() {
	}
}
