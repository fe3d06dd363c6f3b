// Posts the values of the given fields to a page method of this page and shows its answer.
function callPage(method, fields, answerId) {
    var data = {};
    for (var name in fields) data[name] = document.getElementById(fields[name]).value;
    var request = new XMLHttpRequest();
    request.open("POST", location.pathname + "/" + method);
    request.setRequestHeader("Content-Type", "application/json; charset=utf-8");
    request.onload = function () {
        var answer = request.responseText;
        try { answer = JSON.parse(answer).d; } catch (e) { }
        document.getElementById(answerId).textContent = answer;
    };
    request.send(JSON.stringify(data));
}
